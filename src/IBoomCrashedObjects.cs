/// <summary>
/// A boom mode object that bullets and blasts break.
/// </summary>
public interface IBoomCrashedObjects
{
    void BulletBreak();
}
