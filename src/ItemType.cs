/// <summary>
/// Items a character can hold; None stands for no particular item.
/// </summary>
public enum ItemType
{
    None,
    Bucket,
    BucketWater,
    BucketHotWater,
    Gun
}
