using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One flash over the whole screen, made from EffectsController.ScreenEffectsPrefab: the chosen
/// image shows at its colour and fades out, then the object destroys itself.
/// </summary>
public class ScreenEffectsController : MonoBehaviour
{
    public Image bloodImage;
    public Image damageImage;
    public Image coloredImage;

    [SerializeField]
    private float m_effectTime = 1f;

    public void ViewScreenBloodEffect()
    {
        View(bloodImage, bloodImage.color);
    }

    public void ViewScreeDamageEffect()
    {
        View(damageImage, damageImage.color);
    }

    public void ViewScreenColoredEffect(Color color)
    {
        View(coloredImage, color);
    }

    private void View(Image image, Color color)
    {
        // With effects switched off the copy goes away at once.
        if (!EffectsController.config.isEffectsEnabled)
        {
            Destroy(gameObject);
            return;
        }
        bloodImage.gameObject.SetActive(image == bloodImage);
        damageImage.gameObject.SetActive(image == damageImage);
        coloredImage.gameObject.SetActive(image == coloredImage);
        StartCoroutine(FadeOut(image, color));
    }

    private IEnumerator FadeOut(Image image, Color color)
    {
        float time = 0f;
        while (time < m_effectTime)
        {
            image.color = new Color(color.r, color.g, color.b, color.a * (1f - time / m_effectTime));
            yield return null;
            time += Time.deltaTime;
        }
        image.color = new Color(color.r, color.g, color.b, 0f);
        Destroy(gameObject);
    }
}
