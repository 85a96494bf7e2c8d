// Stand-in for the UniAndroidPermission plug-in: a permission is granted unless the setting
// ANDROID_PERMISSION_GRANTED (read at each call, default "true") is "false".
using System;

public enum AndroidPermission { WRITE_EXTERNAL_STORAGE }

public static class UniAndroidPermission
{
    public static bool IsPermitted(AndroidPermission permission) =>
        !string.Equals(Environment.GetEnvironmentVariable("ANDROID_PERMISSION_GRANTED"), "false", StringComparison.OrdinalIgnoreCase);
}
