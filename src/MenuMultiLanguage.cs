/*
 * Rewrites the menu's text from the active language pack in GameData, looking each label up by key
 * and reading its Value. Headings and main buttons get an "[b]" prefix, which is NGUI's bold
 * markup. The method runs at Start and again whenever MenuUI changes the language. It ends by
 * having MenuUI refresh its own language-dependent side labels.
 */
using UnityEngine;
using SimpleJSON;
public class MenuMultiLanguage : MonoBehaviour {
  public UILabel lbselectlevel, lbcontinue, lbendless, lbexit, lbdailyreward, lbcollect, lboptions, lbsound, lbmusic, lbparticles, lblanguage, lbcontrol, lbon, lboff, lbselect, lbselectworld, lbbackworld;
  public UILabel lbbacklevel, lbbackoptions, lbbackmission;
  public UILabel lbdailymission, lbprespinin, lbspin, lbonoption, lboffoptions, lbhelp, lbplaytut, lbspindesc, lbspinow, lbspintitle;

  void Start() {
    ChangeLanguage();
  }
  public void ChangeLanguage() {
    JSONNode langpack = GameData.instance.usingLanguage;
    // Keys mostly mirror the label names, but some differ: lbprespinin reads "freespinin", lbspin
    // reads "spinfreenow", lbspintitle reads "lbspinpopuptitle", and the four back labels all
    // share "back".
    lbselectlevel.text = "[b]" + langpack["selectlevel"].Value;
    lbcontinue.text = "[b]" + langpack["continue"].Value;
    lbendless.text = "[b]" + langpack["endless"].Value;
    lbexit.text = "[b]" + langpack["exit"].Value;
    lbdailyreward.text = "[b]" + langpack["dailyreward"].Value;
    lbcollect.text = "[b]" + langpack["collect"].Value;
    lboptions.text = "[b]" + langpack["options"].Value;
    lbsound.text = langpack["sound"].Value;
    lbmusic.text = langpack["music"].Value;
    lbparticles.text = langpack["particles"].Value;
    lblanguage.text = langpack["language"].Value;
    lbcontrol.text = langpack["control"].Value;
    lbon.text = langpack["on"].Value;
    lboff.text = langpack["off"].Value;
    lbselect.text = "[b]" + langpack["select"].Value;
    lbselectworld.text = "[b]" + langpack["selectworld"].Value;
    lbbackworld.text = langpack["back"].Value;
    lbbacklevel.text = langpack["back"].Value;
    lbbackoptions.text = langpack["back"].Value;
    lbbackmission.text = langpack["back"].Value;
    lbdailymission.text = langpack["dailymission"].Value;
    lbprespinin.text = langpack["freespinin"].Value;
    lbspin.text = "[b]" + langpack["spinfreenow"].Value;
    lbonoption.text = langpack["on"].Value;
    lboffoptions.text = langpack["off"].Value;
    lbhelp.text = langpack["help"].Value;
    lbplaytut.text = langpack["playtutorial"].Value;
    lbspindesc.text = langpack["lbspindesc"].Value;
    lbspinow.text = "[b]" + langpack["lbspinow"].Value;
    lbspintitle.text = "[b]" + langpack["lbspinpopuptitle"].Value;
    // Searches the scene for a MenuUI on every call, so one must exist. MenuUI.showCurrentLanguage
    // calls this method, which in turn calls back into MenuUI.ShowLanguage.
    FindObjectOfType<MenuUI>().ShowLanguage();

  }
}
