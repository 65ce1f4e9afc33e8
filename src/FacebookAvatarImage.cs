/*
 * Shows an avatar picture downloaded from a URL in a UI Image, and toggles premium and non-premium
 * badge objects. Until the picture is ready, or when no URL is set, it shows a default avatar
 * object instead. SetFacebookAvatarURL stores the URL and premium flag, drops the cached sprite
 * and starts a download coroutine. ShowAvatar shows the cached sprite, or shows the default and
 * starts a download if none is running. The coroutine caches the sprite, swaps the two avatar
 * objects and then clears its handle.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class FacebookAvatarImage : MonoBehaviour
{
    [SerializeField]
    private Image m_facebookAvatarImage;

    [SerializeField]
    private GameObject m_defaultAvatarDummy;

    [SerializeField]
    private GameObject m_facebookAvatarDummy;

    [SerializeField]
    private GameObject m_nonPremiumAccountDummy;

    [SerializeField]
    private GameObject m_premiumAccountDummy;

    private string m_facebookAvatarURL = string.Empty;
    private Sprite m_facebookAvatarSprite;
    private bool m_isPremiumAccount;

    /// <summary>
    /// Handle of the running download; while it is non-null, ShowAvatar starts no second download.
    /// It is cleared only at the end of a successful download.
    /// </summary>
    private Coroutine m_downloadImageCoroutine;

    public void ShowAvatar()
    {
        if (!string.IsNullOrEmpty(m_facebookAvatarURL))
        {
            if (m_facebookAvatarSprite != null)
            {
                m_facebookAvatarImage.sprite = m_facebookAvatarSprite;
                m_facebookAvatarDummy.SetActive(true);
                m_defaultAvatarDummy.SetActive(false);
            }
            else
            {
                m_facebookAvatarDummy.SetActive(false);
                m_defaultAvatarDummy.SetActive(true);
                if (m_downloadImageCoroutine == null)
                {
                    m_downloadImageCoroutine = StartCoroutine(DownloadAndSetImageByURLCoroutine(m_facebookAvatarURL));
                }
            }
        }
        else
        {
            m_facebookAvatarDummy.SetActive(false);
            m_defaultAvatarDummy.SetActive(true);
        }

        // Reapplies the stored flag so the badges match even when only the avatar changed.
        SetPremiumAccountStatus(m_isPremiumAccount);
    }

    public void SetFacebookAvatarURL(string url, bool isPremiumAccount = false)
    {
        // The same URL keeps the cached sprite and any running download; only a changed URL resets
        // them.
        if (m_facebookAvatarURL != url)
        {
            m_facebookAvatarURL = url;
            m_facebookAvatarSprite = null;

            if (m_downloadImageCoroutine != null)
            {
                StopCoroutine(m_downloadImageCoroutine);
            }

            if (!string.IsNullOrEmpty(m_facebookAvatarURL))
            {
                m_downloadImageCoroutine = StartCoroutine(DownloadAndSetImageByURLCoroutine(url));
            }
        }

        // Stored only; ShowAvatar or SetPremiumAccountStatus applies it to the badges.
        m_isPremiumAccount = isPremiumAccount;
    }

    public void SetPremiumAccountStatus(bool isPremiumAccount)
    {
        m_isPremiumAccount = isPremiumAccount;

        // Either badge may be left unassigned in the Inspector, and a null one is skipped.
        if (m_nonPremiumAccountDummy != null)
        {
            m_nonPremiumAccountDummy.SetActive(!m_isPremiumAccount);
        }

        if (m_premiumAccountDummy != null)
        {
            m_premiumAccountDummy.SetActive(m_isPremiumAccount);
        }
    }

    private IEnumerator DownloadAndSetImageByURLCoroutine(string url)
    {
        WWW l_www = new WWW(url);

        while (!l_www.isDone)
        {
            yield return null;
        }

        if (!string.IsNullOrEmpty(l_www.error))
        {
            Debug.LogError("Failed to download Facebook avatar sprite, url = " + url);
            m_facebookAvatarDummy.SetActive(false);
            m_defaultAvatarDummy.SetActive(true);
            yield break;
        }

        const int textureSize = 320;

        // The 320x320 size is only initial: LoadImageIntoTexture resizes the texture to the
        // downloaded image, so the sprite rect uses the texture's actual width and height.
        Texture2D l_texture = new Texture2D(textureSize, textureSize, TextureFormat.ARGB32, false, false);
        l_www.LoadImageIntoTexture(l_texture);

        Sprite l_sprite = Sprite.Create(l_texture,
            new Rect(0, 0, l_texture.width, l_texture.height),
            new Vector2(0.5f, 0.5f));

        m_facebookAvatarSprite = l_sprite;
        m_facebookAvatarImage.sprite = m_facebookAvatarSprite;
        m_facebookAvatarDummy.SetActive(true);
        m_defaultAvatarDummy.SetActive(false);

        m_downloadImageCoroutine = null;
    }
}
