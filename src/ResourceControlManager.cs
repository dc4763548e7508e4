/*
 * Groups references to the pool controls and the sprite lookup in one scene component. Other code
 * reaches them through GameInstance.Instance.ResourceControlManager. Each field is null until it
 * is assigned.
 */
using UnityEngine;

public class ResourceControlManager : MonoBehaviour
{
    public BlockResourceControl BlockResourceControl;
    public DestroyingEffectResourceControl DestroyingEffectResourceControl;
    public DestroyingEffectBossResourceControl DestroyingEffectBossResourceControl;
    public RewardCoinEffectResourceControl RewardCoinEffectResourceControl;
    public RewardItemEffectResourceControl RewardItemEffectResourceControl;
    public FireballFireBeamEffectResourceControl FireballFireBeamEffectResourceControl;
    public BallResourceControl BallResourceControl;
    public UIHPGaugeCountResourceControl UIHPGaugeCountResourceControl;
    public HPGaugeResourceControl HPGaugeResourceControl;
    public SpriteResourceControl SpriteResourceControl;
    public BallItemResourceControl BallItemResourceControl;
    public HeroResourceControl HeroResourceControl;
}
