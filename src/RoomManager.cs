using UnityEngine;

/// <summary>
/// Shows or hides a room's objects; CarManager hides them while the car leaves and shows them when
/// it arrives.
/// </summary>
public class RoomManager : MonoBehaviour
{
    [SerializeField]
    private GameObject[] roomObjects;

    public void SetActiveRoomObject(bool active)
    {
        foreach (GameObject roomObject in roomObjects)
        {
            roomObject.SetActive(active);
        }
    }
}
