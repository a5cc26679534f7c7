using System;
using UnityEngine;

[System.Serializable]
public class AudioPlaybackControls : MonoBehaviour
{
    private Camera cam;

    public Texture pauseButtonTex;

    public Texture playButtonTex;

    public Texture stopButtonTex;

    /// <summary>
    /// Set by the pause and stop buttons and cleared by play, so Update never restarts a clip the
    /// user halted.
    /// </summary>
    private bool isPaused;

    public virtual void Start()
    {
        cam = Camera.mainCamera;
        isPaused = false;
    }

    public virtual void OnGUI()
    {
        // Buttons are drawn only while the camera is within the audio source's maxDistance.
        if (!(Vector3.Distance(cam.transform.position, this.audio.transform.position) > this.audio.maxDistance))
        {
            if (this.audio.isPlaying)
            {
                // Pause and play share one rectangle; which one shows depends on isPlaying each
                // GUI pass.
                if (GUI.Button(new Rect(Screen.width / 2 - 45, Screen.height - 110, 40, 40), pauseButtonTex))
                {
                    this.audio.Pause();
                    isPaused = true;
                }
            }
            else if (GUI.Button(new Rect(Screen.width / 2 - 45, Screen.height - 110, 40, 40), playButtonTex))
            {
                this.audio.Play(0);
                isPaused = false;
            }

            if (GUI.Button(new Rect(Screen.width / 2 + 5, Screen.height - 110, 40, 40), stopButtonTex))
            {
                this.audio.Stop();
                isPaused = true;
            }
        }
    }

    public virtual void Update()
    {
        // When not halted by the user, playback follows range: entering range starts the clip from
        // the beginning, and leaving range stops it, leaving isPaused false so it restarts on
        // return.
        if (!isPaused && !this.audio.isPlaying && !(Vector3.Distance(
                    cam.transform.position,
                    this.audio.transform.position) > this.audio.maxDistance))
            this.audio.Play(0);
        else if (!isPaused && this.audio.isPlaying && Vector3.Distance(
                    cam.transform.position,
                    this.audio.transform.position) > this.audio.maxDistance)
            this.audio.Stop();
    }
}
