/*
 * Declares a class with no fields or methods, only a public parameterless constructor.
 */
namespace ICRSystem
{
    public class DataValidation
    {
        public DataValidation() { }
    }
}
