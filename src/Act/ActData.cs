using Act.Extensions;

namespace Act
{
    /// <summary>
    /// 設定アセットの値を取得する
    /// </summary>
    public static class ActData
    {
        /// <summary>
        /// キーが無い場合は空文字
        /// </summary>
        public static string GetString(string key)
        {
            return ActDataUtility.GetAssetData.Convert<string>(key) ?? string.Empty;
        }

        /// <summary>
        /// キーが無い、または数値でない場合は0
        /// </summary>
        public static int GetInt(string key)
        {
            return ActDataUtility.GetAssetData.Convert<int>(key);
        }
    }
}
