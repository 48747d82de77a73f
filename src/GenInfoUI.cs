/*
 * Slides the generation info panel between a hidden height and a shown height, and lets the player
 * drag it vertically. GameStatus drives the panels through this class. SpawnPanel turns on the
 * panel for one generation, and RespawnPanels makes the panels re-read their stats.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GenInfoUI : MonoBehaviour
{
    private GameStatus gameStatus;
    private Camera camera;
    [SerializeField] private GenInfoPanel[] genInfoPanel = new GenInfoPanel[11];
    [SerializeField] private Canvas genInfoCanvas;

    /// <summary>
    /// Index 0 is the hidden height of -10.6 and index 1 the shown height of 0. posIndex records
    /// which one the last toggle aimed at.
    /// </summary>
    private float[] yPosition = new float[2];
    private int posIndex;  // which posintion the shop is in
    private float minYPos;   // set somewhere to right below first canvas
    private float maxYPos = 22;  // set somewhere to right above highest canvas
    private float posOffset;

    // Start is called before the first frame update
    private void Start()
    {
        gameStatus = FindObjectOfType<GameStatus>();
        camera = FindObjectOfType<Camera>();
        yPosition[0] = -10.6f;
        yPosition[1] = 0;
        transform.position = new Vector2(transform.position.x, yPosition[0]);
    }

    public void ToggleGenInfo()
    {
        // a slide still under way stops, so only the latest toggle moves the panel
        StopAllCoroutines();
        StartCoroutine(ToggleMenu());
    }

    private IEnumerator ToggleMenu()
    {
        if (posIndex == 0)
        {
            posIndex = 1;
        }
        else
        {
            posIndex = 0;
        }
        Vector3 targetPos = new Vector2(transform.position.x, yPosition[posIndex]);
        // Speed is fixed at the start of each slide as the distance squared plus 0.1. A full
        // 10.6-unit slide moves at about 112 units per second, so long slides are fast and short
        // ones slower.
        float speed = Mathf.Pow(Vector2.Distance(transform.position, targetPos), 2) + .1f;

        while (transform.position != targetPos)
        {
            transform.position = Vector3.MoveTowards(transform.position, targetPos, Time.deltaTime * speed);
            yield return new WaitForSeconds(.01f);
        }
    }

    public void SpawnPanel(int gen)
    {
        // activate lowest generation (the new one) available
        genInfoPanel[gen].gameObject.SetActive(true);
    }

    public void RespawnPanels()
    {
        // Refreshes panels 0 to 9 of the 11 slots.
        for(int i = 0; i < 10; i++)
        {
            genInfoPanel[i].CollectPanelInfo();
        }
    }

    private void OnMouseDown()
    {
        // The gap between the panel and the pointer is kept so that dragging moves the panel by
        // the pointer's motion instead of jumping it to the pointer.
        posOffset = transform.position.y - camera.ScreenToWorldPoint(Input.mousePosition).y;
    }

    private void OnMouseDrag()
    {
        // Inside the bounds the panel follows the pointer. Once a move carries it past a bound,
        // the next drag call snaps it back to that bound.
        if(transform.position.y >= minYPos && transform.position.y <= maxYPos)
        {
            transform.position = new Vector2(transform.position.x, camera.ScreenToWorldPoint(Input.mousePosition).y + posOffset);
        }
        else if(transform.position.y < minYPos)
        {
            transform.position = new Vector2(transform.position.x, minYPos);
        }
        else if (transform.position.y > maxYPos)
        {
            transform.position = new Vector2(transform.position.x, maxYPos);
        }
    }
}
