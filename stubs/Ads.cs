// Stand-ins for the ads services, which can't be had here: fullscreen ads (GADFullScreen) and
// rewarded video (BaseAbstractReward, with StandInReward, whose show ends at once).
using UnityEngine;
using UnityEngine.Events;

public class GADFullScreen
{
    public static readonly GADFullScreen Instance = new GADFullScreen();
    public bool gameSceneFlag;
    public void SetGameSceneFlag(bool flag) => gameSceneFlag = flag;
}

public abstract class BaseAbstractReward : MonoBehaviour
{
    public UnityEvent onShow = new UnityEvent();
    public abstract void Show();
}

public class StandInReward : BaseAbstractReward
{
    public override void Show() => onShow.Invoke();
}
