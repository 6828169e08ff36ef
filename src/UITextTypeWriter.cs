/*
 * Reveals a string in a Text one character at a time, restarting the reveal on each StartTyping
 * call.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
public class UITextTypeWriter : MonoBehaviour {

    public float speed;
    private Text txt;
    public string story;

    // Use this for initialization
    void Awake () {
        txt = GetComponent<Text>();
    }

    public void StartTyping(string storyToType)
    {
        // Stopping by name only affects coroutines started by name, which is how PlayText starts.
        StopCoroutine("PlayText");
        story = storyToType;
        StartCoroutine("PlayText");
    }

    public IEnumerator PlayText()
    {
       txt.text = string.Empty;
        foreach(char letter in story)
        {
            txt.text += letter;
            // speed is seconds per letter, so 20 letters at 0.05 take about one second.
            yield return new WaitForSeconds(speed);
        }
    }
}
