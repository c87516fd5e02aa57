/*
 * Drives DialogueManager through a DialogueTrigger built by Scenes. It checks the speaker's name
 * and portrait, the text typed out frame by frame, the held time scale and music, and the
 * onDialogueOver event raised when Space closes the last sentence.
 */
using UnityEngine;
using Xunit;

public class DialogueTests : Play
{
    [Fact]
    public void DialogueTypesEachSentenceUnderItsSpeakerAndResumesTheGame()
    {
        Load("Tower Level");
        AudioSource music = GameObject.Find("MusicTheme").GetComponent<AudioSource>();
        DialogueManager box = Object.FindObjectOfType<DialogueManager>();
        bool over = false;
        ProgressionEventSystem.Instance.onDialogueOver += () => over = true;
        Press(KeyCode.Space); // with no dialogue open
        Assert.False(over);

        // The leading digit of each line picks the speaker, 1 the Wizard and 2 the Familiar, and
        // is never typed.
        Scenes.DialogueTrigger("Talk", "1Hi.", "2Who?", "1Me.").TriggerDialogue();
        Assert.False(music.isPlaying);
        Assert.True(box.animator.GetBool("IsOpen"));
        Assert.Equal(0, Time.timeScale);
        Assert.Equal("Wizard", box.nameText.text);
        Assert.Equal("WizardPortrait", box.portrait.sprite.name);
        // The first character shows at once, and each frame adds one more.
        Assert.Equal("H", box.dialogueText.text);
        Engine.Frame();
        Assert.Equal("Hi", box.dialogueText.text);
        Frames(0.1f);
        Assert.Equal("Hi.", box.dialogueText.text);

        Press(KeyCode.Space);
        Assert.Equal("Familiar", box.nameText.text);
        Assert.Equal("FamiliarPortrait", box.portrait.sprite.name);
        Assert.Equal("W", box.dialogueText.text);
        Frames(0.1f);
        Assert.Equal("Who?", box.dialogueText.text);
        Press(KeyCode.Space);
        Frames(0.1f);
        Assert.Equal("Wizard", box.nameText.text);
        Assert.Equal("Me.", box.dialogueText.text);
        Assert.True(box.animator.GetBool("IsOpen"));
        Assert.False(over);

        Press(KeyCode.Space);
        Assert.False(box.animator.GetBool("IsOpen"));
        Assert.Equal(1, Time.timeScale);
        Assert.True(music.isPlaying);
        Assert.True(over);
    }

    [Fact]
    public void SpaceMidTypingStartsTheNextSentenceCleanly()
    {
        Load("Tower Level");
        DialogueManager box = Object.FindObjectOfType<DialogueManager>();
        Scenes.DialogueTrigger("Talk", "1A long first line.", "2Next.").TriggerDialogue();
        for (int i = 0; i < 3; i++) Engine.Frame();
        // The three frames after the opening A add a space, l and o.
        Assert.Equal("A lo", box.dialogueText.text);

        // Space during typing drops the rest of the first line and starts the next one from its
        // first character.
        Press(KeyCode.Space);
        Assert.Equal("N", box.dialogueText.text);
        Frames(0.5f);
        Assert.Equal("Next.", box.dialogueText.text);
        Assert.Equal("Familiar", box.nameText.text);
        Assert.Equal(0, Time.timeScale);
    }
}
