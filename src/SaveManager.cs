using System;
using System.IO;
using System.Xml.Serialization;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps the player's save profile in persistentDataPath: the level last started, for
/// GameManager.LoadSave, and the stories found.
/// </summary>
public class SaveManager : MonoBehaviour
{
	[Serializable]
	public class FoundStory
	{
		[XmlElement("Index")]
		public int m_Index;
		[XmlElement("InstanceID")]
		public int m_InstanceID;
	}

	[Serializable]
	public class SaveProfile
	{
		[XmlElement("Episode")]
		public int m_Episode = 0;
		[XmlElement("Chapter")]
		public int m_Chapter = 0;
		[XmlElement("Scene")]
		public string m_Scene = string.Empty;
		[XmlElement("Act")]
		public string m_Act = string.Empty;
		[XmlElement("DialoguerID")]
		public int m_DialoguerID = -1;
		[XmlElement("PhaseID")]
		public int m_PhaseID = 0;

		[XmlArray("FoundStories")]
		[XmlArrayItem("Story", typeof(FoundStory))]
		public List<FoundStory> m_FoundStories = new List<FoundStory>();

		/// <summary>
		/// The instance ID the story at index was found with, or -1 when it has not been found.
		/// </summary>
		public int GetStoryState(int index)
		{
			FoundStory found = m_FoundStories.Find(obj => obj.m_Index == index);
			return found != null ? found.m_InstanceID : -1;
		}
	}

	/// <summary>
	/// Read from the file on first use; dropped when the instance is destroyed.
	/// </summary>
	private static SaveProfile m_Profile = null;

	private static string SavePath
	{
		get { return Application.persistentDataPath + "/Save.xml"; }
	}

	void OnDestroy()
	{
		m_Profile = null;
	}

	void OnEnable()
	{
		EventManager.OnSceneStart += OnSceneStart;
	}

	void OnDisable()
	{
		EventManager.OnSceneStart -= OnSceneStart;
	}

	/// <summary>
	/// A started mission scene becomes the level a saved game loads; the menu is not saved.
	/// </summary>
	void OnSceneStart()
	{
		if (GameManager.InMenu())
		{
			return;
		}

		SaveProfile profile = GetCurrentSaveProfile();
		profile.m_Episode = GameManager.m_Episode;
		profile.m_Chapter = GameManager.m_Chapter;
		profile.m_Scene = GameManager.m_Scene;
		profile.m_Act = GameManager.m_Act;
		profile.m_DialoguerID = GameManager.m_DialogueID;
		profile.m_PhaseID = GameManager.m_DialoguePhaseID;

		Save();
	}

	/// <summary>
	/// The profile in the save file, or a new empty one when there is no file.
	/// </summary>
	public static SaveProfile GetCurrentSaveProfile()
	{
		if (m_Profile == null)
		{
			m_Profile = Load();
		}

		return m_Profile;
	}

	/// <summary>
	/// Records the story at index as found with instanceID and saves.
	/// </summary>
	public static void StoryFound(int index, int instanceID)
	{
		SaveProfile profile = GetCurrentSaveProfile();
		FoundStory found = profile.m_FoundStories.Find(obj => obj.m_Index == index);

		if (found == null)
		{
			found = new FoundStory();
			found.m_Index = index;
			profile.m_FoundStories.Add(found);
		}

		found.m_InstanceID = instanceID;

		Save();
	}

	static SaveProfile Load()
	{
		if (!File.Exists(SavePath))
		{
			return new SaveProfile();
		}

		XmlSerializer serializer = new XmlSerializer(typeof(SaveProfile));
		using (StringReader sr = new StringReader(File.ReadAllText(SavePath)))
		{
			return serializer.Deserialize(sr) as SaveProfile;
		}
	}

	static void Save()
	{
		XmlSerializer serializer = new XmlSerializer(typeof(SaveProfile));

		using (FileStream fs = new FileStream(SavePath, FileMode.Create))
		{
			serializer.Serialize(fs, GetCurrentSaveProfile());
		}
	}
}
