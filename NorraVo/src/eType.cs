/*
 * Numeric tags naming a value's type; zero marks an unknown type.
 */
namespace NorraVo
{
    public enum eType
    {
        unknown = 0,
        stringVal = 1,
        intVal = 2,
        floatVal = 3,
        boolVal = 4
    }
}
