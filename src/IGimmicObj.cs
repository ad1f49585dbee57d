/// <summary>
/// タップされるとGameManagerから呼ばれるギミック
/// </summary>
public interface IGimmicObj
{
    void TapEvent();
}
