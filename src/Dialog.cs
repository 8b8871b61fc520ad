/*
 * Types each sentence into the text display one character every typingSpeed seconds, waits 3
 * seconds, then clears it and types the next, chaining Type, NewSentence and NextSentence as
 * coroutines over the shared index.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;


public class Dialog : MonoBehaviour
{
    public Text textDisplay;
    public string[] sentences;
    private int index;
    public float typingSpeed;

    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(Type());
    }

    IEnumerator Type()
    {
        foreach(char letter in sentences[index].ToCharArray())
        {
            textDisplay.text += letter;
            yield return new WaitForSeconds(typingSpeed);
        }

        GotoNextSentence();
    }

    public void GotoNextSentence()
    {
        StartCoroutine(NewSentence());

    }

    IEnumerator NewSentence()
    {
        yield return new WaitForSeconds(3);
        NextSentence();
    }

    public void NextSentence()
    {
        // With three sentences, index 2 fails this test, so the last sentence is cleared and the
        // chain ends.
        if (index < sentences.Length - 1)
        {
            index++;
            textDisplay.text = "";
            StartCoroutine(Type());
        }
        else
        {
            textDisplay.text = "";
        }
    }
}
