using UnityEngine;

public class ChangeArea : MonoBehaviour
{
    [SerializeField] private int pageCount = 2;
    private int page;

    public int GetPage()
    {
        return page;
    }

    /// <summary>
    /// Moves a page left (-1) or right (+1), staying on the pages there are. Each page is 6 units
    /// wide, so the camera moves to the page's x.
    /// </summary>
    public void ChangePage(int direction)
    {
        page = Mathf.Clamp(page + direction, 0, pageCount - 1);

        Transform cameraTransform = FindObjectOfType<Camera>().transform;
        cameraTransform.position = new Vector3(page * 6, cameraTransform.position.y, cameraTransform.position.z);
    }
}
