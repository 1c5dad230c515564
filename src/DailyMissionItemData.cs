using UnityEngine;

/// <summary>
/// A daily mission: its stages are the targets that the counter GameData.AddDailyMission keeps
/// (saved under the DAILY_MISSION name) has reached.
/// </summary>
[System.Serializable]
public class DailyMissionItemData
{
    public int id;
    public int[] targets;

    private string Key
    {
        get { return ((DAILY_MISSION)id).ToString(); }
    }

    public int getStage()
    {
        int count = PlayerPrefs.GetInt(Key, 0);
        int stage = 0;
        foreach (int target in targets)
        {
            if (count >= target)
            {
                stage++;
            }
        }
        return stage;
    }

    public bool CanCollect()
    {
        return getStage() > 0;
    }

    public void ResetData()
    {
        PlayerPrefs.SetInt(Key, 0);
    }
}
