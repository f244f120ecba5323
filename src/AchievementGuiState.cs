/*
 * Shows the achievements screen as two pages of five entries each, and switches between them on
 * next and previous clicks. Init hides every UI group except this one, resets to the first page,
 * styles every label once through InitAchievementStrings, and then draws the page with
 * SetAchievementIcon. Run reads the click event that GuiManager stores each frame, and either
 * returns to the main menu or flips the page and redraws it. The current page is kept in a static
 * field, so every instance shares it, and it goes back to page one on each Init.
 */
using UI;
using UnityEngine;

public class AchievementGuiState : StateMachine.State {

  private const int ACHIEVE_GROUP1 = 1;
  private const int ACHIEVE_GROUP2 = 2;

  public GuiManager guiManager;

  /// <summary>
  /// Holds ACHIEVE_GROUP1 or ACHIEVE_GROUP2 once Init has run. Any other value leaves startEdit and
  /// endEdit at 0, so SetAchievementIcon would fill only entry 0 and leave the arrow buttons
  /// untouched.
  /// </summary>
  public static int achievementGroup = 0;

  public override void Init (StateMachine p_machine){
    base.Init(p_machine);
    UIManager.GetInstance().enableAllGroups(false);
    UIManager.GetInstance().enableGroup("AchievementsUi", true);
    achievementGroup = ACHIEVE_GROUP1;
    InitAchievementStrings();
    SetAchievementIcon();
  }

  /// <summary>
  /// Hides every entry first and then reveals only the page's inclusive index range, so entries
  /// from the other page never stay on screen. For example, group 2 gives 5 to 9, shows the
  /// previous arrow and hides the next arrow.
  /// </summary>
  void SetAchievementIcon(){
    int start = 0, startEdit = 0, endEdit = 0;

    if (achievementGroup == ACHIEVE_GROUP1){
      startEdit = 0;
      endEdit = 4;
      ((UIButton)UIManager.GetInstance().controls["AchievementsUi/btnPrevSet"]).visible = false;
      ((UIButton)UIManager.GetInstance().controls["AchievementsUi/btnNextSet"]).visible = true;
    }else if (achievementGroup == ACHIEVE_GROUP2){
      startEdit = 5;
      endEdit = 9;
      ((UIButton)UIManager.GetInstance().controls["AchievementsUi/btnPrevSet"]).visible = true;
      ((UIButton)UIManager.GetInstance().controls["AchievementsUi/btnNextSet"]).visible = false;
    }
    //Init All to default
    for (start = 0; start < Achievements.MAX_ACHIEVEMENT; start++){
      ((UIImage)UIManager.GetInstance().controls["AchievementsUi/achieve" + start]).visible = false;
      ((UILabel)UIManager.GetInstance().controls["AchievementsUi/achieveLbl" + start]).enabled = false;
      ((UILabel)UIManager.GetInstance().controls["AchievementsUi/achieveDesc" + start]).enabled = false;
    }
    //set achievement message
    for (start = startEdit; start <= endEdit; start++){
      ((UILabel)UIManager.GetInstance().controls["AchievementsUi/achieveLbl" + start]).enabled = true;
      ((UILabel)UIManager.GetInstance().controls["AchievementsUi/achieveDesc" + start]).enabled = true;
      ((UIImage)UIManager.GetInstance().controls["AchievementsUi/achieve" + start]).visible = true;
      ((UILabel)UIManager.GetInstance().controls["AchievementsUi/achieveLbl" + start]).Value = StringsConstant.achievementText[start];
      ((UILabel)UIManager.GetInstance().controls["AchievementsUi/achieveDesc" + start]).Value = StringsConstant.achievementDesc[start];
      // An unlocked achievement takes its icon from achieveIcons, and a locked one takes the entry
      // at the same index in achieveIconLock.
      if (Achievements.AchievementsList[start]){
        ((UIImage)UIManager.GetInstance().controls["AchievementsUi/achieve" + start]).Value = Achievements.achieveIcons[start];
      }else{
        ((UIImage)UIManager.GetInstance().controls["AchievementsUi/achieve" + start]).Value = Achievements.achieveIconLock[start];
      }
    }
  }

  /// <summary>
  /// Sets the fixed look of every label: top-left aligned, black, with one font for titles and
  /// another for descriptions. It leaves everything hidden, and SetAchievementIcon later turns on
  /// only the current page.
  /// </summary>
  void InitAchievementStrings(){
    for (int i=0; i < Achievements.MAX_ACHIEVEMENT; i++){
      ((UIImage)UIManager.GetInstance().controls["AchievementsUi/achieve" + i]).visible = false;
      ((UILabel)UIManager.GetInstance().controls["AchievementsUi/achieveLbl" + i]).enabled = false;
      ((UILabel)UIManager.GetInstance().controls["AchievementsUi/achieveLbl" + i]).alignment = TextAnchor.UpperLeft;
      ((UILabel)UIManager.GetInstance().controls["AchievementsUi/achieveLbl" + i]).font = "finalScore";
      ((UILabel)UIManager.GetInstance().controls["AchievementsUi/achieveLbl" + i]).fontColor = Color.black;
      ((UILabel)UIManager.GetInstance().controls["AchievementsUi/achieveDesc" + i]).enabled = false;
      ((UILabel)UIManager.GetInstance().controls["AchievementsUi/achieveDesc" + i]).alignment = TextAnchor.UpperLeft;
      ((UILabel)UIManager.GetInstance().controls["AchievementsUi/achieveDesc" + i]).font = "Leaderboard";
      ((UILabel)UIManager.GetInstance().controls["AchievementsUi/achieveDesc" + i]).fontColor = Color.black;
    }
  }

  public override void Run(int p_depth) {
    if (guiManager.mainGuiEvent != null) {
      object[] btnNames = guiManager.mainGuiEvent.param as object[];

      if (guiManager.mainGuiEvent.eventId == "click") {
        AudioManager.Instance.PlaySfx (AudioID.Sfx.buttonClick);
        // Concatenating with "" turns the first event parameter into a string, so a null element
        // becomes "" and matches no button.
        if (("" + btnNames[0]) == "btnBackToMain") {
          guiManager.SetGuiState(GuiManager.GUI_MAIN_MENU);
        }else if (("" + btnNames[0]) == "btnNextSet"){
          // The group check ignores a next click that arrives on the last page, which keeps the
          // page in range even though that button is hidden there.
          if (achievementGroup == ACHIEVE_GROUP1){
            achievementGroup = ACHIEVE_GROUP2;
            SetAchievementIcon();
          }
        }else if (("" + btnNames[0]) == "btnPrevSet"){
          if (achievementGroup == ACHIEVE_GROUP2){
            achievementGroup = ACHIEVE_GROUP1;
            SetAchievementIcon();
          }
        }
      } // end of if eventId == click
    } // end of if mainGuiEvent != null;
  } // end of Run
}
