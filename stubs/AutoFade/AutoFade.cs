// Plain stand-in for the AutoFade screen-fade script: it loads the scene; the fade itself is
// drawing and is not rebuilt here.
using UnityEngine;
using UnityEngine.SceneManagement;

public class AutoFade : MonoBehaviour
{
    public static void LoadLevel(string level, float fadeOutTime, float fadeInTime, Color color)
    {
        SceneManager.LoadScene(level);
    }
}
