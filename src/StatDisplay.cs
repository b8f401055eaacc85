/*
 * Fills four labels at Start: best depth and time come from GameDataManager, and the last game's
 * depth and duration come from saved PlayerPrefsX floats, with depths to one decimal and times to
 * two.
 */
using UnityEngine;
using QualaVik;

public class StatDisplay : MonoBehaviour
{
    public TextMesh txt_depth;
    public TextMesh txt_max;
    public TextMesh txt_last;
    public TextMesh txt_time;
	// Use this for initialization
	void Start ()
    {
        txt_depth.text = "Depth : " + GameDataManager.instance.MaximumDepthAchieved.ToString("F1");
        txt_max.text = "Time : " + GameDataManager.instance.MaximumTimeAchieved.ToString("F2");
        txt_last.text = "Depth : " + PlayerPrefsX.Float["LastGameDepth"].ToString("F1");
        txt_time.text = "Time : " + PlayerPrefsX.Float["GameDuration"].ToString("F2");
    }
}
