using UnityEngine;

/// <summary>
/// 広告脱却バナー(タイトルに置かれるのみで、呼び出されるメンバーは無い)
/// </summary>
public class AdEscapeBanner : MonoBehaviour
{
}
