/*
 * Handlers for menu buttons: some show windows assigned in the inspector or the main controller's
 * leaderboard, and the rest pass a web, store or mail URL to the operating system through
 * Application.OpenURL, which leaves the app to open it.
 */
using Assets.Sources.Scripts.Controll;
using Assets.Sources.Scripts.Window;
using UnityEngine;

namespace Assets.Sources.Scripts.Buttons
{
  public class MenuButtons : MonoBehaviour
  {

    private const string Mailto = "feedback@studio.example";
    private static string MailSubject = "Problem/Question/Suggestion/";
    public WindowInfo SettingWindow;
    public WindowInfo AboutWindow;
    public SoundController SoundFxContoll;
    

    private string MailBody = string.Empty;

    public void PrivacyPolicy()
    {
      Application.OpenURL("http://studio.example/privacy-policy/");
    }

    public void TermsOfUse()
    {
      Application.OpenURL("http://studio.example/terms-of-use/");
    }

    public void About()
    {
      Debug.Log("About");
      AboutWindow.Show();
    }

    public void Settings()
    {
      SettingWindow.Show();
    }

    public void Rating()
    {
      MainController.Instance.Leaders.ShowLeaderBoard();
    }

    public void FeedBack()
    {
      // The subject is the fixed subject text followed by the app version in parentheses, as "(v."
      // + version + ")", and the body parameter is left empty.
      Application.OpenURL("mailto:" + Mailto +
                          "?subject=" + MailSubject + "(v." + MainController.AppVersion + ")" +
                          "&body=");
    }

    public void RateUs()
    {
      Application.OpenURL("market://details?id=com.example.minefieldrunxmaspro");
    }

    public void AllApp()
    {
      Application.OpenURL("market://search?q=pub:Example Studio");
    }
  }
}
