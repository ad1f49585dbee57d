/*
 * isInstalled ignores its url argument and returns false for every input.
 */
using UnityEngine;

public class InstallCheckPlugin : MonoBehaviour
{
    public bool isInstalled(string url)
    {
        return false;
    }
}
