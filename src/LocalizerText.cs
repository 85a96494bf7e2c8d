using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows a localized text on a Text: its own m_Text, or the Text beside it when that is unset.
/// </summary>
public class LocalizerText : MonoBehaviour
{
	public Text m_Text;

	/// <summary>
	/// Shows the text for key, or the key itself when the table has none.
	/// </summary>
	public void UpdateLanguageLocalization( string key )
	{
		if ( m_Text == null )
		{
			m_Text = GetComponent<Text>();
		}

		string text = LocalizationManager.LocalizeString( key );
		m_Text.text = text != null ? text : key;
	}
}
