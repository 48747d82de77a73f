/*
 * Slides the upgrades panel between y -10 and y 0 each time ToggleUpgrades is called. The target x
 * is six units per page from ChangeArea.GetPage, so page 2 gives x 12 and the panel also moves
 * sideways to the current page.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UpgradesUI : MonoBehaviour
{
    ChangeArea changeArea;

    private float[] yPosition = new float[2];
    private int posIndex;  // which posintion the shop is in

    private void Start()
    {
        changeArea = FindObjectOfType<ChangeArea>();
        yPosition[0] = -10;
        yPosition[1] = 0;
        // The panel starts hidden at x 0, whatever the current page is.
        transform.position = new Vector2(0, yPosition[0]);
    }

    public void ToggleUpgrades()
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
        Vector2 targetPos = new Vector2(changeArea.GetPage() * 6, yPosition[posIndex]);
        float speed = Mathf.Pow(Vector2.Distance(transform.position, targetPos), 2) + .1f;

        // Only x and y are compared here. Assigning the Vector2 result to the position sets z to
        // 0.
        while (new Vector2(transform.position.x, transform.position.y) != targetPos)
        {
            transform.position = Vector2.MoveTowards(transform.position, targetPos, Time.deltaTime * speed);
            yield return new WaitForSeconds(.01f);
        }


    }
}
