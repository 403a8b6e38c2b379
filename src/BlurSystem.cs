/*
 * Blurs the screen in one of several tints by enabling a BlurBrightness effect on the main camera
 * and switching every other camera off while it runs. BlurScreen picks the tint and applies it
 * only when the mode changes, then RenderImage turns the effect on. BlurStop, or a NoBlur request,
 * turns the effect off and re-enables the cameras it recorded. The static instance and mode are
 * shared by the static entry points, so those calls do nothing visible until a BlurSystem has run
 * Awake.
 */
using UnityEngine;
using System.Collections.Generic;

public class BlurSystem : MonoBehaviour {
    // Variables
    private static BlurSystem _instance;
    /// <summary>
    /// Last applied mode, shared across instances and reset to NoBlur in Awake; BlurScreen compares
    /// against it to skip a repeated request.
    /// </summary>
    private static BlurMode _blurMode;
    private BlurBrightness _blur;
    public List<Camera> _otherCameras;

    // Awake
    private void Awake() {
        _instance    = this;
        _blurMode    = BlurMode.NoBlur;
        _otherCameras = new List<Camera>();

        _blur = Camera.main.GetComponent<BlurBrightness>();
    }

    // Refresh cameras
    private void RefreshOtherCamera() {
        // Branches on the effect's current state, so callers must set _blur.enabled before
        // calling: when on, the other cameras are switched off and recorded; when off, the
        // recorded ones are switched back on.
        if(_blur.enabled) {
            Camera me = Camera.main;
            foreach(Camera cam in Camera.allCameras) {
                if(cam != me) {
                    cam.enabled = false;
                    _otherCameras.Add(cam);
                }
            }
        } else {
            for(int i = 0; i < _otherCameras.Count; ++i) {
                Camera cam = _otherCameras[i];
                if(cam != null) {
                    cam.enabled = true;
                }
            }
            // Cleared only once they are back on: a camera already off is not in allCameras.
            _otherCameras.Clear();
        }
    }

    // Display the blur
    private void RenderImage() {
        _blur.enabled = true;
        RefreshOtherCamera();
    }

    // Build the blur
    public static void BlurScreen(BlurMode p_mode = BlurMode.Normal) {
        if(_instance != null && p_mode != BlurMode.NoBlur) {
            // Only a change of mode reapplies the tint: Normal followed by Normal skips this
            // block, while Normal followed by Dark rewrites the colours and reruns RenderImage.
            if(_blurMode != p_mode) {
                Color color_add  = Color.black;
                Color color_mult = Color.white;
                float color_saturation = 0.0f;
                // Normal keeps the neutral defaults (add black, multiply white, no desaturation);
                // Desaturate fully desaturates and scales by 0.9, and Dark only scales by 0.85.
                if(p_mode == BlurMode.Desaturate) {
                    color_saturation = 1.0f;
                    color_mult = new Color(0.9f, 0.9f, 0.9f, 0.9f);
                } else if(p_mode == BlurMode.Dark) {
                    color_mult = new Color(0.85f, 0.85f, 0.85f, 0.85f);
                }

                if(_instance._blur != null) {
                    _instance._blur.m_desaturate = color_saturation;
                    _instance._blur.m_addColor   = color_add;
                    _instance._blur.m_multiplyColor = color_mult;
                }

                _instance.RenderImage();
            }

            _blurMode = p_mode;
        } else {
            BlurStop();
        }
    }
    public static void BlurStop() {
        _blurMode = BlurMode.NoBlur;

        if(_instance != null) {
            _instance.DestroyImage();
        }
    }

    // DestroyImage
    private void DestroyImage() {
        if(_blur != null) {
            _blur.enabled = false;
        }
        RefreshOtherCamera();
    }
}
