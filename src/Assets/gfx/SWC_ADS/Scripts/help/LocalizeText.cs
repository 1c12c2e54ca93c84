/*
 * Shows the translation for translationLocation in the sibling Text component at Start, and again
 * on each LanguageChanged event while enabled, if the language singleton existed at enable time.
 */
using UnityEngine;
using UnityEngine.UI;

public class LocalizeText : MonoBehaviour
{
	[SerializeField] private string translationLocation;

	private Text textComponent;

	// ===== UNITY LIFECYCLE =====
	private void Start()
	{
		textComponent = GetComponent<Text>();
		
		if(textComponent == null)
		{
			Debug.LogError("Cannot translate, missing text component for: " + translationLocation);
			return;
		}

		Apply();
	}

	private void OnEnable()
	{
		if(SWC_LangSet.instance != null)
		{
			SWC_LangSet.instance.LanguageChanged += Apply;
		}
	}

	private void OnDisable()
	{
		if(SWC_LangSet.instance != null)
		{
			SWC_LangSet.instance.LanguageChanged -= Apply;
		}
	}
		
	// ===== LOCALIZATION =====
	private void Apply()
	{
		// OnEnable runs before Start, so a language change arriving earlier is ignored.
		if(textComponent == null)
			return;
		
		textComponent.text = SWC_LangSet.instance.GetTranslationById(translationLocation);
	}
}
