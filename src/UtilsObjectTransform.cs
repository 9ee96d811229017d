public static class UtilsObjectTransform
{
    /// <summary>
    /// Casts a value to another type; null gives the default of that type.
    /// </summary>
    public static TTo TransformObj<TFrom, TTo>(TFrom obj)
    {
        if (obj == null)
        {
            return default(TTo);
        }
        return (TTo)(object)obj;
    }
}
