/// <summary>
/// Hit kinds whose names Damage.CheckTag compares with tags: ArmHit is worth 20 damage and AxeHit
/// 70.
/// </summary>
public enum HitType
{
    ArmHit,
    AxeHit
}
