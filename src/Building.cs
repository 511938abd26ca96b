using UnityEngine;

public class Building : MonoBehaviour
{
    

    public void Initialize(int floorsCount)
    {

    }

    /// <summary>
    /// Optimize performance. Needs for reducing of drow calls.
    /// Disable mesh renderers of all children and assign a new empty mesh to this gameobj.
    /// </summary>
    public void MakeCombineMesh()
    {
        // GetComponentsInChildren also returns this object's own filter. Every object with a
        // filter needs a MeshRenderer.
        MeshFilter[] filters = GetComponentsInChildren<MeshFilter>();
        for (int i = 0; i < filters.Length; i++)
        {
            Debug.Log("Combine");
            filters[i].gameObject.GetComponent<MeshRenderer>().enabled = false;
        }

        // Requires a MeshFilter on this object. The assigned mesh is empty.
        transform.GetComponent<MeshFilter>().mesh = new Mesh();
    }
}
