/*
 * Drives a UI Text that shows a player name, with a verified-account icon instantiated as its
 * child. init lazily finds the Text, records its starting font size, turns off wrapping and
 * creates the hidden icon, sized from the font's ascent. Every public entry point calls init, so
 * they work before Awake. SetText and SetFont change the text, then shrink the font size to fit
 * and size the icon and place it after the name.
 */
using DORNEMEX.Globals;
using UnityEngine;
using UnityEngine.UI;

public class DORNEMEXVerifiedAccountText : MonoBehaviour
{
    public Color color
    {
        get
        {
            init();
            return m_name_text.color;
        }
        // The icon keeps its own RGB and copies only the text's alpha, so fading the name also
        // fades the icon.
        set
        {
            init();
            m_name_text.color = value;

            Color v = m_verified_icon.color;
            v.a = m_name_text.color.a;
            m_verified_icon.color = v;
        }
    }

    public string GetText()
    {
        init();
        return m_name_text.text;
    }

    private void set_icon_pos(float x, float y)
    {
        Vector2 pos = m_verified_icon.rectTransform.anchoredPosition;

        pos.x = x;
        pos.y = y;

        m_verified_icon.rectTransform.anchoredPosition = pos;
    }

    private void set_icon_size(float size)
    {
        Vector2 v2 = m_verified_icon.rectTransform.sizeDelta;
        v2.y = size;
        v2.x = size;
        m_verified_icon.rectTransform.sizeDelta = v2;
    }

    /// <summary>
    /// When verified, the icon's full width is taken out of the rect before fitting. The return
    /// value is the new size over the initial size, for example 30 / 40 = 0.75.
    /// </summary>
    private float scale_name(bool is_verified)
    {
        float rect_width = is_verified ? m_name_text.rectTransform.rect.width - m_max_icon_size :
            m_name_text.rectTransform.rect.width;

        int requested_size = PlayerNameScaler.CalcStringFontSize(m_initial_font_size, m_name_text.text, rect_width);
        float scale_factor = (float)requested_size / (float)m_initial_font_size;

        m_name_text.fontSize = requested_size;

        return scale_factor;
    }

    private void update_verified_account_icon(float scale_factor, bool is_verified)
    {
        m_verified_icon.gameObject.SetActive(is_verified);
        if (is_verified)
        {
            //simple scaling of the parent obj takes care of the local y position
            float pos_y = 0.0f;
            set_icon_size(m_max_icon_size * scale_factor);
            // The icon's x is set to the text's preferred width, which moves it along as the name
            // gets longer or shorter.
            set_icon_pos(m_name_text.preferredWidth, pos_y);
        }
    }

    /// <summary>
    /// Scales the font's ascent from the font's own size to the initial size. Example: initial size
    /// 24, font size 48 and ascent 40 give 20.
    /// </summary>
    private float calc_max_icon_size()
    {
        float scale = (float)m_initial_font_size / (float)m_name_text.font.fontSize;
        return m_name_text.font.ascent * scale;
    }

    // scale the name and make sure the icon is scaled to the text
    private void update_scale_and_verified_icon(bool is_verified)
    {
        float scale_factor = scale_name(is_verified);
        update_verified_account_icon(scale_factor, is_verified);
    }

    private void init()
    {
        // The m_ready guard makes sure the icon prefab is instantiated only once.
        if (m_ready == false)
        {
            if (m_name_text == null)
            {
                m_name_text = GetComponent<Text>();
                // The size is captured before any scaling, so each later fit starts from the
                // original size and not from an already shrunk one.
                m_initial_font_size = m_name_text.fontSize;

                // Disable wrapping the line if the string is too long
                m_name_text.horizontalOverflow = HorizontalWrapMode.Overflow;
            }

            if (m_verified_icon == null)
            {
                GameObject go = Instantiate(m_verified_icon_prefab);
                m_verified_icon = go.GetComponent<Image>();
                m_verified_icon.gameObject.transform.SetParent(m_name_text.transform, false);
                m_verified_icon.gameObject.SetActive(false);
                m_max_icon_size = calc_max_icon_size();
            }

            m_ready = true;
        }
    }

    public void SetText(string name_str, bool is_verified, bool should_scale_name = true)
    {
        init();
        m_name_text.text = name_str;

        // When should_scale_name is false, the font size and the icon are left as they were, and
        // is_verified has no effect.
        if (should_scale_name)
        {
            update_scale_and_verified_icon(is_verified);
        }
    }

    public void SetFont(Font font, bool is_verified, bool should_scale_name = true)
    {
        init();
        m_name_text.font = font;

        if (should_scale_name)
        {
            update_scale_and_verified_icon(is_verified);
        }
    }

    private void Awake()
    {
        init();
    }

    #region Member Variables

    [SerializeField] private GameObject m_verified_icon_prefab = null;

    private Text m_name_text;
    private Image m_verified_icon;
    private int m_initial_font_size;
    private float m_max_icon_size;

    private bool m_ready = false;

    #endregion Member Variables
}
