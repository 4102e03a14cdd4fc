namespace com.think.scene.generalStar
{
    public class GeneralStarManager
    {
        public static readonly GeneralStarManager instance = new GeneralStarManager();
        private string[] starIcons = new string[0];
        private string[] starIcons2 = new string[0];

        public string[] StarIcons()
        {
            return starIcons;
        }

        public string[] StarIcons2()
        {
            return starIcons2;
        }
    }
}
