/*
 * Holds the settings panel's scene references; each music, sound and vibration on and off button
 * needs a child named Selected, which SettingPanel shows or hides.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class SettingPanelCom : MonoBehaviour
{
    public Image RootImg;
    public Image GridImg;
    public Button CloseBtn;
    public Button DebugPanelBtn;
    public Button TitleTxtBtn;

    public Button RestoreBtn;


    public Button PrivacyBtn;

    public Image ClickAreaImg;

    public Image MusicIconImg;
    public Text MusicTitleTxt;
    public Button MusicOffBtn;
    public Button MusicOnBtn;

    public Image SoundIconImg;
    public Text SoundTitleTxt;
    public Button SoundOffBtn;
    public Button SoundOnBtn;

    public Image VibrationIconImg;
    public Text VibrationTitleTxt;
    public Button VibrationOffBtn;
    public Button VibrationOnBtn;

    public Button MailBtn;
    public Button LanguageBtn;
    public Text LanguageBtnTitle;
    
    public Slider slider;
}
