/*
 * Shows a loading bar that eases toward the value last given by SetLoadingValue and hides itself
 * once full. Each frame the bar moves by (target - current + 5) per second, and the extra 5 keeps
 * it moving so it always fills.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Loading : MonoBehaviour
{
    [SerializeField] private Slider loadingBar;
    private int value;

    // Start is called before the first frame update
    void Start()
    {
        gameObject.SetActive(true);
        StartCoroutine(GoToLoadPos());
    }

    public void SetLoadingValue(int v)
    {
        value = v;
    }

    private IEnumerator GoToLoadPos()
    {
        while(loadingBar.value < loadingBar.maxValue)
        {
            float diff = value - loadingBar.value + 5;
            loadingBar.value += diff * Time.deltaTime;
            yield return new WaitForEndOfFrame();
        }
        gameObject.SetActive(false);
    }
}
