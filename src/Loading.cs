using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Loading : MonoBehaviour
{
    public GameObject heartFly;
    public Image heartFiller;
    public Sprite[] heartImageFill;
    int heartFillSpriteNumber;
    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(HeartFillerMethod());
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Shows each fill sprite in order for half a second each, so 4 sprites take 2 seconds. The
    /// last one stays shown when the loop ends.
    /// </summary>
    IEnumerator HeartFillerMethod()
    {
        while (heartFillSpriteNumber < heartImageFill.Length)
        {
            heartFiller.sprite = heartImageFill[heartFillSpriteNumber];
            yield return new WaitForSeconds(0.5f);
            heartFillSpriteNumber++;

        }
    }
}
