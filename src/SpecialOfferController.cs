/*
 * Owns the starter kit offer for the singleton's lifetime: it is created in Init, ticked every
 * frame and deinitialized before the base DeInit.
 */
using UnityEngine;
using UnityEngine.UI;

public class SpecialOfferController : SingletonGameObject<SpecialOfferController>
{
    public StarterKitSpecialOffer StarterKitSpecialOffer { get; private set; }

    protected override void Init()
    {
        base.Init();
        StarterKitSpecialOffer = new StarterKitSpecialOffer();
    }

    protected override void DeInit()
    {
        StarterKitSpecialOffer.DeInit();
        base.DeInit();
    }

    private void Update()
    {
        StarterKitSpecialOffer.Tick();
    }
}
