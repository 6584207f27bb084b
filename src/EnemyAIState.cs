/// <summary>
/// What a bot is doing about its nearest rival, set by EnemyControl's attack decision.
/// </summary>
public enum EnemyAIState
{
    ArkadanTakipEdiyor,   // chasing the rival from behind
    ArkadanTakipEdiliyor, // chased from behind by the rival
    KafaKafayaGeliyor,    // head to head
    DikAciIleGeliyor      // crossing at a right angle
}
