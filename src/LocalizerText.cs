using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows a localized text on its Text, m_Text.
/// </summary>
public class LocalizerText : MonoBehaviour
{
	public Text m_Text;

	/// <summary>
	/// Shows the text for key, or the key itself when the table has none.
	/// </summary>
	public void UpdateLanguageLocalization( string key )
	{
		string text = LocalizationManager.LocalizeString( key );
		m_Text.text = text != null ? text : key;
	}
}
