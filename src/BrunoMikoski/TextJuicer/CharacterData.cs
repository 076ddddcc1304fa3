/*
 * Per-character animation clock: progress is the time elapsed since the start time divided by the
 * duration, and the effect modifiers read it together with the order.
 */
namespace BrunoMikoski.TextJuicer
{
    public struct CharacterData
    {
        private float progress;
        private float startingTime;
        private float totalAnimationTime;
        private int order;

        public float Progress => progress;
        public int Order => order;
        
        public CharacterData(float startTime, float targetAnimationTime, int targetOrder)
        {
            progress = 0;
            startingTime = startTime;
            // This works out to targetAnimationTime, because startingTime was set to startTime on
            // the line above.
            totalAnimationTime = startingTime + targetAnimationTime - startTime;
            order = targetOrder;
        }

        public void UpdateTime(float time)
        {
            if (time < startingTime)
                return;
            
            // Progress is not clamped: a start of 2, a duration of 0.5 and a time of 3 give a
            // progress of 2.
            progress = (time - startingTime) / totalAnimationTime;
        }
    }
}
