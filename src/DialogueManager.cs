/*
 * Shows a conversation in a UI box and pauses the game while it runs. StartDialogue freezes time,
 * pauses the music and loads every line into a queue. Each Space press pulls the next line, whose
 * first character picks the speaker, and types the rest one character per frame. When the queue
 * runs dry, the box closes, time and music resume and the progression system is told the dialogue
 * ended.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class DialogueManager : MonoBehaviour
{
    public TextMeshProUGUI nameText;
    public TextMeshProUGUI dialogueText;
    public Image portrait;
    public Animator animator;

    private Queue<string> sentences;
    private Dialogue dialog;
    private char speaker;

    private AudioSource audioSource;
    void Awake()
    {
        sentences = new Queue<string>();
        // Requires a scene object named MusicTheme that carries an AudioSource.
        audioSource = GameObject.Find("MusicTheme").GetComponent<AudioSource>();
    }

    private void Update()
    {
        // The IsOpen check stops Space from advancing a dialogue that is closed.
        if (Input.GetKeyDown(KeyCode.Space) && animator.GetBool("IsOpen"))
        {
            DisplayNextSentence();
        }
    }

    public void StartDialogue(Dialogue dialogue)
    {
        audioSource.Pause();
        animator.SetBool("IsOpen", true);
        // Typing still advances at a timescale of zero because it yields per frame rather than
        // waiting scaled seconds.
        Time.timeScale = 0;
        dialog = dialogue;
        nameText.text = dialogue.nameFirst;
        portrait.sprite = dialogue.portraitFirst;


        sentences.Clear();

        foreach (string sentence in dialogue.sentences)
        {
            sentences.Enqueue(sentence);
        }
        DisplayNextSentence();
    }

    public void DisplayNextSentence()
    {
        if (sentences.Count == 0)
        {
            EndDialogue();
            return;
        }

        string sentence = sentences.Dequeue();
        // Every line must start with its marker: '1' or '2' picks a speaker, and any other
        // character keeps the current name and portrait.
        speaker = sentence[0];

        if (speaker == '1')
        {
            nameText.text = dialog.nameFirst;
            portrait.sprite = dialog.portraitFirst;
        }
        else if (speaker == '2')
        {
            nameText.text = dialog.nameSecond;
            portrait.sprite = dialog.portraitSecond;
        }

        // Stopping the running typing first means a press during typing cuts the line short and
        // starts the next one.
        StopAllCoroutines();
        StartCoroutine(TypeSentence(sentence));
    }

    IEnumerator TypeSentence(string sentence)
    {
        dialogueText.text = "";
        char[] sentencesChars = sentence.ToCharArray();

        bool isFirstLetter = true;

        foreach (char letter in sentencesChars)
        {
            // The first character is the speaker marker, so it is skipped and never shown.
            if (isFirstLetter == true)
            {
                isFirstLetter = false;
            }
            else
            {
                dialogueText.text += letter;
                yield return null;
            }   
        }
    }

    void EndDialogue()
    {
        animator.SetBool("IsOpen", false);
        Time.timeScale = 1;
        audioSource.Play();
        ProgressionEventSystem.Instance.EndDialogue();
    }
}
