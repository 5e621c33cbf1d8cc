/*
 * Holds Inspector-assigned fonts and text colors on a persistent singleton. Each one is exposed
 * through a read-only property, so UI code can read them through Instance without referencing the
 * assets itself.
 */
using DORNEMEX.Types;
using UnityEngine;

public class DORNEMEXFontProvider : MonoPersistentSingleton<DORNEMEXFontProvider>
{
    /// <summary>
    /// Each font starts as null, so a slot not filled in the Inspector returns null from its
    /// property.
    /// </summary>
    [SerializeField] private Font m_light       = null;
    [SerializeField] private Font m_light_small = null;
    [SerializeField] private Font m_mononumber       = null;
    [SerializeField] private Font m_mononumber_large = null;
    [SerializeField] private Font m_mononumber_small = null;
    [SerializeField] private Font m_mononumber_light       = null;
    [SerializeField] private Font m_mononumber_light_small = null;
    [SerializeField] private Font m_regular       = null;
    [SerializeField] private Font m_regular_large = null;
    [SerializeField] private Font m_regular_small = null;

    public Font lightFont { get { return m_light; } }
    public Font lightSmallFont { get { return m_light_small; } }
    public Font mononumberFont { get { return m_mononumber; } }
    public Font mononumberLargeFont { get { return m_mononumber_large; } }
    public Font mononumberSmallFont { get { return m_mononumber_small; } }
    public Font mononumberLightFont { get { return m_mononumber_light; } }
    public Font mononumberLightSmallFont { get { return m_mononumber_light_small; } }
    public Font regularFont { get { return m_regular; } }
    public Font regularLargeFont { get { return m_regular_large; } }
    public Font regularSmallFont { get { return m_regular_small; } }
    public Color regularWhiteColor { get { return regular_white; } }
    public Color lightGreyColor { get { return light_grey; } }
    public Color regularBlackColor { get { return regular_black; } }

    /// <summary>
    /// Each color starts as new Color(), with all channels zero, until the Inspector sets it. An
    /// unset color is therefore transparent black.
    /// </summary>
    [SerializeField]
    private Color regular_white = new Color();

    [SerializeField]
    private Color light_grey = new Color();

    [SerializeField]
    private Color regular_black = new Color();
}
