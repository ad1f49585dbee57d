/*
 * ScriptableObject asset that lists items as sprite names with texts in a list the Inspector can
 * reorder. ItemDataList gives the generic ReorderableArray a concrete type that can be serialized.
 */
using System;
using Malee;
using UnityEngine;

/// <summary>
/// アイテムの設定(スプライト名と、UP時に表示するテキスト)
/// </summary>
[CreateAssetMenu(menuName = "ScriptableObject/AssetCreate/ItemSetting", fileName = "ItemSetting")]
public class ItemSetting : ScriptableObject
{
    [Reorderable]
    public ItemDataList data = new ItemDataList();
}

[Serializable]
public class ItemData
{
    public string sprite_name;
    public string text;
}

[Serializable]
public class ItemDataList : ReorderableArray<ItemData>
{
}
