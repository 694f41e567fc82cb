/// <summary>
/// Contract for objects that take an update given elapsed time dt.
/// </summary>
public interface IUpdatableObject
{
    void OnUpdate(float dt);
}
