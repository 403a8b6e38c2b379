/*
 * Finds the world-space rectangle that an orthographic camera shows, centred on the camera's
 * position.
 */
using UnityEngine;

public static class CameraExtensions {
    public static Bounds OrthographicBounds(this Camera camera) {
        // Height is twice orthographicSize and width is height times the screen aspect; for
        // example, size 5 on a 1920x1080 screen gives about 17.8 by 10, with zero depth.
        float screenAspect = (float)Screen.width / Screen.height;
        float cameraHeight = camera.orthographicSize * 2;
        Bounds bounds = new Bounds(camera.transform.position, new Vector3(cameraHeight * screenAspect, cameraHeight, 0));
        return bounds;
    }
}
