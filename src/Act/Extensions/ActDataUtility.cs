/*
 * Gives global access to one ActDataAsset, loaded from Resources at "Data/ActDataAsset" on first
 * use and cached in a static field. If the load returns null, each later access tries again.
 */
using Act;
using UnityEngine;

namespace Act.Extensions
{
    public class ActDataUtility
    {
        public static ActDataAsset GetAssetData
        {
            get
            {
                return LoadAsset();
            }
        }

        private static ActDataAsset assetdata;

        private static ActDataAsset LoadAsset()
        {
            if (assetdata == null)
            {
                assetdata = Resources.Load<ActDataAsset>("Data/ActDataAsset");
            }

            return assetdata;
        }
    }

}
