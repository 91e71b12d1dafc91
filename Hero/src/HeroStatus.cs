/*
 * Pairs a cooldown flag with a cooldown time that defaults to 120.
 */
namespace Hero
{
    class HeroStatus
    {
        public bool cd;
        public int cd_time = 120;
    }
}
