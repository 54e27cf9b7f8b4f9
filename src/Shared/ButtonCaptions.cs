/*
 * A single shared instance, Current, holds the Start and Stop captions.
 */
namespace Obsalin.Shared
{
    public class ButtonCaptions
    {
        public static ButtonCaptions Current { get; } = new ButtonCaptions();
        public string Start { get; set; } = "Start";
        public string Stop { get; set; } = "Stop";
    }
}
