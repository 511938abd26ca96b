/*
 * Applies the materials of the gun skin whose index is saved under "selectedItem", defaulting to
 * 0; the index must lie within the skins array.
 */
using System;
using UnityEngine;

public class GunSkinChanger : MonoBehaviour
{
    [SerializeField]
    private MeshRenderer meshrenderer;

    [SerializeField]
    private Skin[] skins;

    void Awake()
    {
        LoadPrefs();
    }

    void LoadPrefs()
    {
        int id = PlayerPrefs.GetInt("selectedItem", 0);
        meshrenderer.materials = skins[id].materials;
    }

    [Serializable]
    public struct Skin
    {
        public Material[] materials;
    }
}
