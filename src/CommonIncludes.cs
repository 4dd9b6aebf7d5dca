/*
 * Compares two people types by plain enum equality.
 */
namespace game
{
    public static class CommonIncludes
    {
        public static bool IsPeopleTypesEqual(E_PEOPLE_TYPE a, E_PEOPLE_TYPE b)
        {
            return a == b;
        }
    }
}
