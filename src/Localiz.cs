/*
 * Fills the menu, shop, tutorial and share texts from the device's system language each time the
 * component is enabled. Some strings go straight into UI Text objects, and others are kept in
 * public string fields. English or an unknown language gets one set, Russian, Ukrainian or
 * Belarusian gets another, and every other language leaves all texts as they were. The score
 * multiplier is then shown with an "x" prefix, and UpdateMultiplierText refreshes it later using
 * the language cached on enable.
 */
using UnityEngine;
using UnityEngine.UI;

public class Localiz : MonoBehaviour {
	
	/// <summary>
	/// Provides scoreMultiplier, which is read on every enable and refresh.
	/// </summary>
	public EventController eCtrl;

	/// <summary>
	/// Like the string fields further down, this is only stored here; it is never written to a Text
	/// in this class.
	/// </summary>
	public string FinishMenuCongrats;

	public Text GameOverMenuHeader;
	public Text PauseMenuHeader;
	public Text StandardShopHeader;
	public Text PremiumStoreHeader;
	public Text ShopPopUpHeader;
	public Text ShopPopUpHeader2;
	public Text RewardedPopUpHeader;
	public Text RewardedTutorialPopUpHeader;
	public Text BewareTutorialPopUpHeader;
	public Text BewareTutorialText;
	public Text PlatformTutorialText;
	public Text MaxLivesLabel;
	public Text PspeedLabel;
	public Text BSTimeLabel;
	public Text BDRateLabel;
	public Text orText;
	public Text FinishScoreLabel;
	public Text MainMenuScoreLabel;
	public Text PauseMenuScoreLabel;
	public Text FinishScore;
	public Text MainMenuScore;
	public Text PauseMenuScore;
	public Text PopUpBuyCrystallsLabel;
	public Text PopUpBuyCrystallsLabel2;
	public Text PopUpCancelLabel;
	public Text PopUpCancelLabel2;
	public Text FinishMenuCompletedLabel;
	public Text GOMenuGOLabel;

	public string TutorialText0;
	public string TutorialText1;
	public string TutorialText2;
	public string TutorialText3;
	public string TutorialText4;
	public string TutorialText6;
	public string TutorialText7;
	public string TutorialText8;
	public string TutorialText9;
	public string LevelText;
	public string ShareHeaderText;
	public string ShareCaptionText;
	public string ShareBodyText;
	public string ShareBodyText2;
	public string continueFromText;

	/// <summary>
	/// Cached in OnEnable and reused by UpdateMultiplierText, so the refresh follows the language
	/// seen at the last enable.
	/// </summary>
	SystemLanguage lang;


	void OnEnable () {

		// Read on each enable, so a change of system language takes effect the next time the
		// component is enabled.
		lang = Application.systemLanguage;


		// Unknown falls into the English set, so an unreported language still gets texts.
		if (lang == SystemLanguage.English || lang == SystemLanguage.Unknown) {
			TutorialText0 = "Welcome \r\n to Tringle";
			TutorialText1 = "Color all cubes to complete the level";
			TutorialText2 = "Use arrow buttons to control Robo";
			TutorialText3 = "Now jump on the platform";
			TutorialText4 = "This is enemies, you need to avoid them";
			TutorialText6 = "Good one!";
			TutorialText7 = "Rob moves until you change direction";
			TutorialText8 = "Platform helps you escape from enemies";
			TutorialText9 = "Now you are \r\n ready to play";

			// Ends with a space, so appending a number yields, for example, "Level 5".
			LevelText = "Level ";

			ShareHeaderText = "My new best score in Tringle";
			ShareCaptionText = "Download Tringle at Google Play";
			ShareBodyText = "I got ";
			ShareBodyText2 = " score points in Tringle";

			PremiumStoreHeader.text = "Crystals";
			GameOverMenuHeader.text = "Game Over";
			PauseMenuHeader.text = "Pause";

			StandardShopHeader.text = "Store";
			ShopPopUpHeader.text = "Not enough crystals";
			ShopPopUpHeader2.text = "Not enough crystals";

			RewardedPopUpHeader.text = "Congrats!";
			RewardedTutorialPopUpHeader.text = "Tutorial bonus";
			BewareTutorialPopUpHeader.text = "Info";

			BewareTutorialText.text = "This enemy chases you in any direction";
			PlatformTutorialText.text = "Jump on this platform to rotate level";

			continueFromText = "Continue from level ";

			FinishMenuCongrats = "Congrats!";
			

			MaxLivesLabel.text = "Max Lives";
			PspeedLabel.text = "Player Speed";
			BSTimeLabel.text = "Bonus Stop Time";
			BDRateLabel.text = "Bonus Drop Rate";


			orText.text = "or";

			PopUpBuyCrystallsLabel.text = "Buy crystals";
			PopUpCancelLabel.text = "Cancel";

			FinishMenuCompletedLabel.text = "You have unlocked new level of difficulty!";
			FinishScoreLabel.text = "Multiplier";
			MainMenuScoreLabel.text = "Multiplier";
			PauseMenuScoreLabel.text = "Multiplier";

			GOMenuGOLabel.text = "Game over";


		} else if (lang == SystemLanguage.Russian || lang == SystemLanguage.Ukrainian || lang == SystemLanguage.Belarusian) {
			
			TutorialText0 = "Добро пожаловать\r\nв Tringle";
			TutorialText2 = "Используйте стрелки для управления роботом";
			TutorialText1 = "Закрась все клетки для того чтобы пройти уровень";
			TutorialText3 = "Теперь прыгни на платформу";
			TutorialText6 = "Молодец!";
			TutorialText7 = "Робот движется, пока ты не сменишь направление";
			TutorialText4 = "Избегай столкновения с врагами";
			TutorialText8 = "Платформы помогут тебе спастись от врагов";
			TutorialText9 = "Теперь вы готовы,\r\n успехов!";

			LevelText = "Уровень ";

			ShareHeaderText = "Мой рекорд в Tringle";
			ShareCaptionText = "Скачать Tringle на Google Play";
			ShareBodyText = "Я заработал ";
			ShareBodyText2 = " очков в Tringle! Сможешь побить мой рекорд?";

			PremiumStoreHeader.text = "Кристаллы";
			GameOverMenuHeader.text = "Вы проиграли";
			PauseMenuHeader.text = "Пауза";

			StandardShopHeader.text = "Магазин";
			ShopPopUpHeader.text = "Не хватает кристаллов";
			// Copying from the first header keeps both pop-up headers identical in this language.
			ShopPopUpHeader2.text = ShopPopUpHeader.text;

			RewardedPopUpHeader.text = "Поздравляю!";

			FinishMenuCongrats = "Победа!";

			RewardedTutorialPopUpHeader.text = "Бонус за обучение";
			BewareTutorialPopUpHeader.text = "Информация";
			BewareTutorialText.text = "Этот враг будет преследовать вас в любом направлении";
			PlatformTutorialText.text = "Прыгните на эту платформу чтобы повернуть пирамиду";

			continueFromText = "Продолжить с Уровень ";

			MaxLivesLabel.text = "Макс. жизней";
			PspeedLabel.text = "Скорость игрока";
			BSTimeLabel.text = "Время заморозки";
			BDRateLabel.text = " Частота бонусов";

			orText.text = "или";

			PopUpBuyCrystallsLabel.text = "Купить кристаллы";
			// In this set, the second buy and cancel labels mirror the first ones.
			PopUpBuyCrystallsLabel2.text = PopUpBuyCrystallsLabel.text;
			PopUpCancelLabel.text = "Отмена";
			PopUpCancelLabel2.text = PopUpCancelLabel.text;

			FinishMenuCompletedLabel.text = "Вам стал доступен тяжелый уровень сложности!";
			GOMenuGOLabel.text = "Игра окончена";

			FinishScoreLabel.text = "Очки";
			MainMenuScoreLabel.text = "Очки";
			PauseMenuScoreLabel.text = "Очки";

		}

		// Runs whether one branch matched or none did; with scoreMultiplier 2, both labels read
		// "x2". The finish score label is filled only by UpdateMultiplierText.
		MainMenuScore.text = "x" + eCtrl.scoreMultiplier;
		PauseMenuScore.text = "x" + eCtrl.scoreMultiplier;
	}

	/// <summary>
	/// Rewrites the unlock message and all three multiplier labels, choosing the message from the
	/// lang value cached by the last OnEnable.
	/// </summary>
	public void UpdateMultiplierText()
	{
		// Other languages skip both branches and keep the current unlock text.
		if (lang == SystemLanguage.English || lang == SystemLanguage.Unknown) {
			FinishMenuCompletedLabel.text = "You have unlocked new level of difficulty!";
		} else if (lang == SystemLanguage.Russian || lang == SystemLanguage.Ukrainian || lang == SystemLanguage.Belarusian) {
			FinishMenuCompletedLabel.text = "Вам стал доступен тяжелый уровень сложности!";
		}

		MainMenuScore.text = "x" + eCtrl.scoreMultiplier;
		PauseMenuScore.text = "x" + eCtrl.scoreMultiplier;
		// Unlike OnEnable, this also updates the finish menu's score label.
		FinishScore.text = "x" + eCtrl.scoreMultiplier;
	}
}
