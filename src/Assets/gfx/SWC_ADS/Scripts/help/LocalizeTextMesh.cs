/*
 * Puts the translation for translationLocation into a TextMesh at Start and refreshes it on
 * LanguageChanged while the object is enabled.
 */
using UnityEngine;

public class LocalizeTextMesh : MonoBehaviour
{
	[SerializeField] private string translationLocation;

	private TextMesh textMesh;

	// ===== UNITY LIFECYCLE =====
	private void Start()
	{
		textMesh = GetComponent<TextMesh>();
		
		// Without a TextMesh, textMesh stays null, so no text is set at Start and later events
		// change nothing.
		if(textMesh == null)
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
		if(textMesh == null)
			return;

		textMesh.text = SWC_LangSet.instance.GetTranslationById(translationLocation);
	}
}
