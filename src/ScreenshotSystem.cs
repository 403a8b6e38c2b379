/*
 * Keeps a recent gameplay screenshot and writes share images to disk. Start sizes a render texture
 * and two textures to the screen, halving them when the height exceeds 2000. During unpaused play,
 * LateUpdate recaptures the main camera without the UI layer every m_frequency seconds into
 * _texture and marks it dirty. GetSprite builds a sprite from that texture only when it is dirty.
 * The GameObject overload instantiates a prefab, renders its camera at the end of the frame into
 * _textureShare and saves the result as a PNG at FilePath.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ScreenshotSystem : MonoBehaviour
{
    private static ScreenshotSystem _instance;

    private RenderTexture _renderTexture;
    private Texture2D _texture;
    private Sprite _sprite;
    private Rect _rect;

    private Texture2D _textureShare;

    private bool _dirty;
    private float _timer;

    public float m_frequency = 20.0f;

    public static string FilePath()
    {
        return Application.persistentDataPath + "/screenshot.png";
    }

    public void Start()
    {
        _instance = this;

        var width = Screen.width;
        var height = Screen.height;

        // A 1440 by 2560 screen is captured at 720 by 1280.
        if (height > 2000)
        {
            height /= 2;
            width /= 2;
        }

        _rect = new Rect(0, 0, width, height);

        _renderTexture = new RenderTexture(width, height, 24);
        _texture = new Texture2D(width, height, TextureFormat.RGB24, false);
        _textureShare = new Texture2D(width, height, TextureFormat.RGB24, false);

        NotificationSystem.Subscribe(this);
    }

    public static Sprite GetSprite()
    {
        // A new Sprite is created only after a capture, so repeated calls return the same sprite.
        if (_instance._dirty)
        {
            _instance._dirty = false;
            _instance._sprite = Sprite.Create(_instance._texture, _instance._rect, Vector2.zero);
        }

        return _instance._sprite;
    }

    public void HandleEvent(StartGameEvent p_event)
    {
        // Only a StartGameEvent with m_delay set resets the timer and takes an immediate capture.
        if (p_event.m_delay)
        {
            _dirty = false;
            _timer = 0.0f;

            CaptureScreenshot();
        }
    }

    private void LateUpdate()
    {
        if (GameController.Started && !GameController.IsGameOver && !GameController.IsPaused && !GameController.IsResuming)
        {
            _timer += Time.deltaTime;
        }

        // With m_frequency at 20, a capture happens after each 20 seconds of active play, and then
        // the timer restarts.
        if (_timer > m_frequency)
        {
            _timer = 0.0f;
            CaptureScreenshot();
        }
    }

    public static void CaptureScreenshot(GameObject p_gameObject)
    {
        var instance = Instantiate(p_gameObject);
        _instance.StartCoroutine(_instance.Capture(instance));
    }

    private IEnumerator Capture(GameObject p_gameObject)
    {
        // Waiting for the end of the frame lets rendering finish before the pixels are read.
        yield return new WaitForEndOfFrame();

        var camera = p_gameObject.GetComponent<Camera>();

        if (camera != null)
        {
            camera.targetTexture = _renderTexture;
            camera.Render();

            RenderTexture.active = _renderTexture;

            // ReadPixels copies from the active render texture, so that texture is set first;
            // _rect matches its size.
            _textureShare.ReadPixels(_rect, 0, 0);
            _textureShare.Apply();

            // Clearing both targets sends the camera and later rendering back to the screen.
            camera.targetTexture = null;
            RenderTexture.active = null;

            System.IO.File.WriteAllBytes(FilePath(), _textureShare.EncodeToPNG());
        }

        // The instantiated object is destroyed whether or not it had a Camera.
        Destroy(p_gameObject);
    }

    public static void CaptureScreenshot()
    {
        var cullingMask = Camera.main.cullingMask;

        var camera = Camera.main;
        // Every layer except UI is rendered, and the saved mask is restored after the read.
        camera.cullingMask = ~(1 << LayerMask.NameToLayer("UI"));
        camera.targetTexture = _instance._renderTexture;
        camera.Render();

        RenderTexture.active = _instance._renderTexture;

        _instance._texture.ReadPixels(_instance._rect, 0, 0);
        _instance._texture.Apply();

        _instance._dirty = true;

        camera.cullingMask = cullingMask;
        camera.targetTexture = null;
        RenderTexture.active = null;
    }
}
