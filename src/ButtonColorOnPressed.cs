/*
 * Tints a button's label and image to a highlight color when it is clicked, and returns them to
 * their resting look on Reset or when the component is disabled. The resting look is normalColor
 * on the text and plain white on the image. m_Button must be assigned, while m_Text and m_Image
 * may each be null.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonColorOnPressed : MonoBehaviour {

    private static Color hoverColor = new Color(0.996f, 0.757f, .000f);
    private static Color normalColor = new Color(0.973f, 0.957f, 0.902f);
    public Button m_Button;
    public Text m_Text;
    public Image m_Image;

    void Awake()
    {
        m_Button.onClick.AddListener(OnButtonPressed);
        if (m_Text != null)
        {
            m_Text.color = normalColor;
        }
        if (m_Image != null)
        {
            m_Image.color = Color.white;
        }
    }

    public void Reset()
    {
        if (m_Text != null)
        {
            m_Text.color = normalColor;
        }
        if (m_Image != null)
        {
            m_Image.color = Color.white;
        }
    }

    void OnButtonPressed()
    {
        if (m_Text != null)
        {
            m_Text.color = hoverColor;
        }
        if (m_Image != null)
        {
            m_Image.color = hoverColor;
        }
    }

    void OnDisable()
    {
        if (m_Text != null)
        {
            m_Text.color = normalColor;
        }
        if (m_Image != null)
        {
            m_Image.color = Color.white;
        }
    }

    void OnDestroy()
    {
        // Pairs with the AddListener call in Awake.
        m_Button.onClick.RemoveListener(OnButtonPressed);
    }

}
