/*
 * Lists seven hotspot kinds; Blank comes first, so it is the default value.
 */
using UnityEngine;

public enum HotspotType { Blank, Exit, Fire, Interact, LookAt, Photo, Talk }
