using UnityEngine;


/// <summary>
/// Provides enum for control methods.
/// This is used for designating what control scheme the player uses.
/// This is an enum of the possible options the player can use
/// Controller - using controller
/// TouchScreen - using the touch screen
/// MouseKeyboard - using mouse and keyboard
/// </summary>
public enum ControlMethod
{
    /// <summary>
    /// Controller is 0, so an unset field of this type reads as Controller.
    /// </summary>
    Controller,

    TouchScreen,

    MouseKeyboard
}
