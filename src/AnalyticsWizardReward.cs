/*
 * Forwards reward events to the analytics wizard with this object's rewardType: a click on a
 * sibling Button reports Reward, and the onShow event of a sibling BaseAbstractReward reports
 * CompleteReward.
 */
using UnityEngine;
using UnityEngine.UI;

public class AnalyticsWizardReward : MonoBehaviour
{
    public int rewardType = 1;

    void Start()
    {
        if (GetComponent<Button>())
        {
            GetComponent<Button>().onClick.AddListener(SetAnalyticsReward);
        }

        if (GetComponent<BaseAbstractReward>())
        {
            GetComponent<BaseAbstractReward>().onShow.AddListener(SetAnalyticsCompleteReward);
        }
    }

    private void SetAnalyticsReward()
    {
        AnalyticsWizard.Instance.Reward(rewardType);
    }

    private void SetAnalyticsCompleteReward()
    {
        AnalyticsWizard.Instance.CompleteReward(rewardType);
    }
}
