using System;
using UnityEngine;

namespace _SysNs
{
    /// <summary>
    /// GUI style settings.
    /// </summary>
    [Serializable]
    public class GuiSettings
    {
        /// <summary>
        /// The vertical scrollbar style.
        /// </summary>
        public GUIStyle _verticalScrollbarStyle;

        /// <summary>
        /// The font size of all buttons.
        /// </summary>
        public int buttonFontSize = 20;
        
        /// <summary>
        /// The console font size.
        /// </summary>
        public int consoleFontSize = 30;

        /// <summary>
        /// The width of button in % from screen width in percents ( 0 - 1)
        /// </summary>
        public float btnRateWidth = 0.2f;

        public float btnRateHeight = 0.2f;

        /// <summary>
        /// Values are fractions of the screen: x, y, width, height, with 0.5 meaning half.
        /// </summary>
        public Rect RelativeGuiRect = new Rect(0, 0, 0.5f, 0.9f);

        private GUIStyle _buttonStyle;

        private GUIStyle _consoleTextStyle;

        private GUIStyle _windowStyle;

        /// <summary>
        /// Gets the button style.
        /// </summary>
        /// <value>The button style.</value>
        public GUIStyle buttonStyle
        {
            // Built lazily because GUI.skin can only be read inside OnGUI; changing buttonFontSize
            // after the first read has no effect.
            get
            {
                if (_buttonStyle == null)
                {
                    _buttonStyle = new GUIStyle(GUI.skin.button);
                    _buttonStyle.fontSize = buttonFontSize;
                }
                return _buttonStyle;
            }
        }

        /// <summary>
        /// Gets the console text style.
        /// </summary>
        /// <value>The console text style.</value>
        public GUIStyle consoleTextStyle
        {
            // Rich text is enabled so console lines can use tags such as <b> and <color>.
            get
            {
                if (_consoleTextStyle == null)
                {
                    _consoleTextStyle = new GUIStyle(GUI.skin.textArea);
                    _consoleTextStyle.fontSize = consoleFontSize;
                    _consoleTextStyle.richText = true;
                }
                return _consoleTextStyle;
            }
        }

        /// <summary>
        /// Fixes button size from the current screen; with 0.2 on a 1920x1080 screen the button
        /// becomes 384x216. Call it again after the resolution changes.
        /// </summary>
        public void ResizeButtons()
        {
            buttonStyle.fixedWidth = btnRateWidth * Screen.width;
            buttonStyle.fixedHeight = btnRateHeight * Screen.height;
        }

        /// <summary>
        /// Gets the default width of the button.
        /// </summary>
        /// <value>The width of the button.</value>
        public float btnWidth
        {
            // Computed on each read, so unlike the cached style it follows screen size changes.
            get { return btnRateWidth * Screen.width; }
        }
        
        /// <summary>
        /// Gets the default height of the button.
        /// </summary>
        /// <value>The height of the button.</value>
        public float btnHeight
        {
            get { return btnRateHeight * Screen.height; }
        }

        /// <summary>
        /// Gets the window style.
        /// </summary>
        /// <value>The window style.</value>
        public GUIStyle windowStyle
        {
            get
            {
                if (_windowStyle == null)
                {
                    _windowStyle = new GUIStyle(GUI.skin.window);
                }
                // Applied on every read, unlike the other styles, so changes to buttonFontSize
                // still reach the window.
                _windowStyle.fontSize = buttonFontSize;
                _windowStyle.alignment = TextAnchor.UpperCenter;
                return _windowStyle;
            }
        }

        /// <summary>
        /// Gets the vertical scrollbar style.
        /// </summary>
        /// <value>The vertical scrollbar style.</value>
        public GUIStyle verticalScrollbarStyle
        {
            get
            {
                if (_verticalScrollbarStyle == null)
                {
                    _verticalScrollbarStyle = new GUIStyle(GUI.skin.verticalScrollbar);
                    // A fixed 60 pixels wide, so the bar stays easy to touch whatever the screen
                    // size.
                    _verticalScrollbarStyle.fixedWidth = 60;
                }
                return _verticalScrollbarStyle;
            }
        }
    }

}
