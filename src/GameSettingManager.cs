/*
 * Settings panel for the sound setting. Each time it is enabled, it copies the saved sound flag
 * into the sound controller and the icon. SetSound toggles the flag and saves it, and the other
 * methods open or close this panel, or switch to the announcement panel, with a click sound.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameSettingManager : MonoBehaviour
{
    public AnnouncementManager m_AnnouncementManager;
    public Image img_Sound;
    public Sprite sp_SoundOn;
    public Sprite sp_SoundOff;

    public GameSettingManager()
    {
    }

    private void OnEnable()
    {
        LocalSelfJsonData ls = PlayerPrfsTools.PlayData;
        if (ls.tag_Sound)
        {
            GameSoundController._instance.ifplaySound = true;
            img_Sound.sprite = sp_SoundOn;
        }
        else
        {
            GameSoundController._instance.ifplaySound = false;
            img_Sound.sprite = sp_SoundOff;
        }
    }

    public void SetSound()
    {
        GameSoundController._instance.PlayOnClickButtonSound();
        // The live flag flips first and is then copied into the saved data, so the controller and
        // the stored setting match.
        GameSoundController._instance.ifplaySound = !GameSoundController._instance.ifplaySound;
        LocalSelfJsonData ls = PlayerPrfsTools.PlayData;
        ls.tag_Sound = GameSoundController._instance.ifplaySound;
        if (ls.tag_Sound)
        {
            img_Sound.sprite = sp_SoundOn;
        }
        else
        {
            img_Sound.sprite = sp_SoundOff;
        }
        PlayerPrfsTools.Instance.SaveUserData(ls);
    }

    public void CloseSetting()
    {
        GameSoundController._instance.PlayOnClickButtonCloseSound();
        gameObject.SetActive(false);
    }

    public void ShowSetting()
    {
        GameSoundController._instance.PlayOnClickButtonSound();
        gameObject.SetActive(true);
    }

    public void ShowAnnouncement()
    {
        GameSoundController._instance.PlayOnClickButtonSound();
        // This panel hides before the announcement panel is shown.
        gameObject.SetActive(false);
        m_AnnouncementManager.ShowAnnouncement();
    }
}
