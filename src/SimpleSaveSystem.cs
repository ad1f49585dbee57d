/*
 * Keeps a per-stage chapter counter in PlayerPrefs and restores scene objects for the saved
 * chapter. SaveGame advances the counter for stages 1 to 5 only. LoadGame reads it, hides every
 * entry's stage_objects, then shows the init_objects of the entry at that chapter index.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SimpleSaveSystem : MonoBehaviour
{
    [System.Serializable]
    public class SaveData
    {
        /// <summary>
        /// On load, stage_objects are switched off for every entry, but init_objects are switched
        /// on only for the loaded chapter.
        /// </summary>
        public GameObject[] stage_objects;
        public GameObject[] init_objects;
    }
    public List<SaveData> save;
    
    public void SaveGame()
    {
        int chapter = 0;
        switch (GameEngine.stage_num)
        {
            // Each case reads its stageNN_chapter key with a default of 0 and stores it one
            // higher, so the first save of a stage stores 1.
            case 1:
                chapter = PlayerPrefs.GetInt("stage01_chapter", 0);
                chapter++;
                PlayerPrefs.SetInt("stage01_chapter", chapter);
                break;
            case 2:
                chapter = PlayerPrefs.GetInt("stage02_chapter", 0);
                chapter++;
                PlayerPrefs.SetInt("stage02_chapter", chapter);
                break;
            case 3:
                chapter = PlayerPrefs.GetInt("stage03_chapter", 0);
                chapter++;
                PlayerPrefs.SetInt("stage03_chapter", chapter);
                break;
            case 4:
                chapter = PlayerPrefs.GetInt("stage04_chapter", 0);
                chapter++;
                PlayerPrefs.SetInt("stage04_chapter", chapter);
                break;
            case 5:
                chapter = PlayerPrefs.GetInt("stage05_chapter", 0);
                chapter++;
                PlayerPrefs.SetInt("stage05_chapter", chapter);
                break;
            // Any other stage number saves nothing.
            default:
                break;
        }
    }

    public IEnumerator LoadGame(int stage_num)
    {
        // The key "stage0" + stage_num matches SaveGame's keys for stages 1 to 5; stage 3 reads
        // "stage03_chapter". A saved chapter of 6 with four entries is clamped to 3, and nothing
        // saved gives 0. save needs at least one entry, or the index is -1.
        int chapter = PlayerPrefs.GetInt("stage0" + stage_num + "_chapter", 0);
        // Saves past the last chapter show the last one.
        chapter = Mathf.Min(chapter, save.Count - 1);

        //まずすべてのオブジェオフにする
        for (int i = 0; i < save.Count; i++)
        {
            //ステージオブジェをすべてオフにする
            for (int l = 0; l < save[i].stage_objects.Length; l++)
            {
                // Objects of all chapters go off first, so only the chosen chapter's init_objects
                // end up active.
                save[i].stage_objects[l].SetActive(false);
            }
        }

        //初期オブジェオンにする
        for (int l = 0; l < save[chapter].init_objects.Length; l++)
        {
            save[chapter].init_objects[l].SetActive(true);
        }

        // Yields one frame so callers can wait on the load as a coroutine.
        yield return null;
    }
}
