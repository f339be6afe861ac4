/*
 * Asset holding a promo sprite, an App Store id and an Android package name; the link properties
 * append these to fixed store URL prefixes.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "CrossPromoObject")]
public class CrossPromoObject : ScriptableObject
{
    [SerializeField]
    private Sprite image;
    [SerializeField]
    private string apple_id;
    [SerializeField]
    private string package_name;

    public Sprite Image { get { return image; } }
    public string StoreLinkiOS { get { return "http://itunes.apple.com/app/id" + apple_id; } }
    public string StoreLinkAndroid { get { return "https://play.google.com/store/apps/details?id=" + package_name; } }
}
