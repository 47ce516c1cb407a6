/// <summary>
/// Implemented by objects that react when they take damage.
/// </summary>
public interface IDamageble
{
    void OnTakeDamage(float damage);
}
