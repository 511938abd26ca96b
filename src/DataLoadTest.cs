/*
 * Waits for ad data and a spreadsheet book to load, appending one line per result to charText
 * while a loading panel covers the screen.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
public class DataLoadTest : MonoBehaviour {
	[System.Serializable]
	public class CharInfo {
		public string name;
		public int age;
		public float health;
	}

	[SerializeField] GameObject loadingPanel;
	[SerializeField] Text charText;
	[SerializeField] string bookId;
	bool adsLoaded;
	bool balanceLoaded;

	void Start() {
		charText.text = "Загрузка данных..\n";
	}
	void OnEnable() {
		loadingPanel.SetActive (true);
		// Listeners are registered on enable and removed on disable, so a disabled object gets no
		// load callbacks.
		AdsDataLoader.AddOnLoadListener (OnAdsLoad);
		SheetsReader.AddOnLoadListener (OnLoad);
	}
	void OnDisable() {
		AdsDataLoader.RemoveOnLoadListener (OnAdsLoad);
		SheetsReader.RemoveOnLoadListener (OnLoad);
	}
	void OnAdsLoad(bool ok) {
		charText.text += ok ? "Загружены данные по Crosspromo и Youtube\n" : "Не загружены данные по Crosspromo и Youtube\n";
		adsLoaded = true;
		loadingPanel.SetActive (false);
	}
	void OnLoad(string id, bool succsess) {
		// Callbacks for other books are ignored; for bookId the characters sheet is read and each
		// row is listed as index, name, age and health, with the success flag telling cloud data
		// from file data.
		if (id == bookId) {
			CharInfo[] infos = SheetsReader.ReadSheet <CharInfo>(bookId, "characters");
			if (infos != null) {
				charText.text += succsess ? "Облако доступно\nЗагружены данные из <b>облака</b>\n" : "<color=red>Облако недоступно</color>\nЗагружены данные из <b>файла</b>\n";
				for (int i = 0; i < infos.Length; i++) {
					charText.text += i + " - " + infos[i].name + " (" + infos[i].age + ") <color=red>" + infos[i].health + "</color>\n";
				}
			} else {
				charText.text += succsess ? "Облако доступно\nДанных нет\n" : "<color=red>Облако недоступно</color>\nДанных в файле нет\n";
			}
			balanceLoaded = true;
			// The panel is hidden here only if ad data has already arrived.
			if(adsLoaded)
				loadingPanel.SetActive (false);
		}
	}
	public void Restart() {
		loadingPanel.SetActive (true);
		SceneManager.LoadScene (0);
	}
	public void Reward() {
		charText.text = "Reward\n";
	}
}
