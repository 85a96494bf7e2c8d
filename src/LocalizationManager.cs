using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game's texts, read from the table Resources/Localization.txt: one "key=value" line each.
/// A key may hold spaces and angle brackets; it ends at the first '='.
/// </summary>
public static class LocalizationManager
{
	private const string m_TableFile = "Localization";

	private static Dictionary<string, string> m_Table = null;

	/// <summary>
	/// The text for key, or null when the table has none. The table is read on the first call.
	/// </summary>
	public static string LocalizeString( string key )
	{
		if ( m_Table == null )
		{
			m_Table = LoadTable();
		}

		string value;
		return m_Table.TryGetValue( key, out value ) ? value : null;
	}

	private static Dictionary<string, string> LoadTable()
	{
		Dictionary<string, string> table = new Dictionary<string, string>();
		TextAsset file = Resources.Load( m_TableFile ) as TextAsset;

		if ( file != null )
		{
			foreach ( string line in file.text.Split( '\n' ) )
			{
				int split = line.IndexOf( '=' );
				// Lines without an '=' hold no entry.
				if ( split > 0 )
				{
					table[line.Substring( 0, split )] = line.Substring( split + 1 ).TrimEnd( '\r' );
				}
			}
		}

		return table;
	}
}
