// Replacement for Mesh Baker (DigitalOpus.MB.Core), which can't be had: the baker keeps the set
// of objects to bake, hides the sources' renderers when told, and Apply makes that set the result.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DigitalOpus.MB.Core
{
    public class MB3_TextureBaker : MonoBehaviour
    {
        public List<GameObject> objsToMesh = new List<GameObject>();
    }

    public class MB3_MultiMeshBaker : MonoBehaviour
    {
        readonly List<GameObject> objects = new List<GameObject>();
        public GameObject[] baked = new GameObject[0];

        public bool AddDeleteGameObjects(GameObject[] add, GameObject[] delete, bool disableRendererInSource)
        {
            objects.RemoveAll(o => delete != null && delete.Contains(o));
            foreach (var go in add)
            {
                objects.Add(go);
                if (disableRendererInSource && go.GetComponent<MeshRenderer>() != null) go.GetComponent<MeshRenderer>().enabled = false;
            }
            return true;
        }

        public void Apply() => baked = objects.ToArray();
    }
}
