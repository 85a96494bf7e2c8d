/*
 * Names each menu screen; None (-1) means no menu, and Total (18) equals the number of screens
 * numbered 0 to 17.
 */
using UnityEngine;

public enum MenuType
{
	None					= -1,
	Title					= 0,
	Main					= 1,
	Settings				= 2,
	GraphicSettings			= 3,
	Extras					= 4,
	Episodes				= 5,
	Saves					= 6,
	Credits					= 7,
	ChapterSelect			= 8,
	EpisodeUnavailable		= 9,
	DownloadEpisode			= 10,
	DownloadProgress		= 11,
	DownloadComplete		= 12,
	DownloadError			= 13,
	MOTDLoading				= 14,
	MOTDSuccess				= 15,
	MOTDFailure				= 16,
	Statistics				= 17,
	Total					= 18,
};
