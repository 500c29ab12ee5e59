/*
 * The kind of an Expression; Certainly is the default for a new one.
 */
namespace com.galnotia.sw.model.core.data
{
    public enum ExpressionType
    {
        Certainly,
        Predicted
    }
}
