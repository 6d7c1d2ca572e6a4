/*
 * Base class for dialogs that holds a description text and a serializable box configuration of
 * width, height, color, description font size and button font size.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class DialogInterface : MonoBehaviour
{
    [Serializable]
    public class BoxConfig
    {
        public int _with;
        public int _height;
        public Color _color;
        public int _fontDescrip;
        public int _fontButton;

        public BoxConfig(int w, int h, int fontText, int fontButton, Color color)
        {
            _with = w;
            _height = h;
            _fontButton = fontButton;
            _fontDescrip = fontText;
            _color = color;
        }
    }

    public Text _strDesc;
    
    public BoxConfig _boxConfig;
}
