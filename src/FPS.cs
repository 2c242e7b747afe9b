/*
 * Draws a smoothed frame time and frame rate in an on-screen label sized to the screen height.
 */
using UnityEngine;

public class FPS : MonoBehaviour
{
    float deltaTime;

    void Update()
    {
        // Each frame moves the average 10% toward the latest delta: an average of 0.020 and a
        // 0.030 frame give 0.021.
        deltaTime += (Time.deltaTime - deltaTime) * 0.1f;
    }

    void OnGUI()
    {
        int w = Screen.width, h = Screen.height;

        GUIStyle style = new GUIStyle();

        Rect rect = new Rect(Screen.width / 2 - 150, 0, w, h * 2 / 100);
        style.alignment = TextAnchor.UpperLeft;
        style.fontSize = h * 2 / 100;
        style.normal.textColor = new Color(0.0f, 0.0f, 0.5f, 1.0f);
        float msec = deltaTime * 1000.0f;
        float fps = 1.0f / deltaTime;
        string text = string.Format("{0:0.0} ms ({1:0.} fps)", msec, fps);
        GUI.Label(rect, text, style);
    }
}
