/*
 * Static, app-wide lookup tables from string keys to text and to Texture2D images.
 */
using UnityEngine;
using System.Collections.Generic;

public static class GlobalStrings 
{
    public static Dictionary<string, string> stringValues;
    public static Dictionary<string, Texture2D> stringImages;
}
