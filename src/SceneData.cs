/*
 * Holds a folder path and a serialized list of scene entries, each a name with a flag, which other
 * code reads through SceneInfos; InfoSort puts the list in name order.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class SceneData : ScriptableObject
{
    [SerializeField]
    public string folderpath;
    [System.Serializable]
    public class SceneInfo
    {
        public string name;
        public bool iseneble;
        
        public SceneInfo(string _name, bool _iseneble)
        {
            name = _name;
            iseneble = _iseneble;
        }
    }
    [SerializeField]
    private List<SceneInfo> sceneinfos = new List<SceneInfo>();
    
    public List<SceneInfo> SceneInfos { get => sceneinfos;}

    public void InfoSort()
    {
        if (sceneinfos.Count > 0)
        {
            // OrderBy builds a new list that replaces the field, and entries with equal names keep
            // their relative order.
            sceneinfos = sceneinfos.OrderBy(info => info.name).ToList();
        }
    }
    
}
