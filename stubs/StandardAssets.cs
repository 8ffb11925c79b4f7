// Stand-in for Unity's Standard Assets first-person controller: only the two sensitivities that
// the scripts set, static as they use them.
namespace UnityStandardAssets.Characters.FirstPerson
{
    public class MouseLook
    {
        public static float XSensitivity;
        public static float YSensitivity;
    }
}
