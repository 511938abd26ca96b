/*
 * Moves the camera object to a preset point for each item index, less a fixed offset.
 */
using UnityEngine;

public class ItemCameraController : MonoBehaviour {
    [SerializeField]
    private Vector3[] itemsPoints;

    [SerializeField]
    private Vector3 offset = new Vector3(0.0f, 0.0f, 3.3f);

    public void LookAtItem(int id) {
        transform.localPosition = itemsPoints[id] - offset;
    }
}
