/*
 * Carries one image's identifiers, height and URL as plain settable properties.
 */
namespace Obsalin {
    public class OlxUserImages {
        public string external_id { set; get; }

        public int height { set; get; }

        public long Id { set; get; }

        public string Url { set; get; }
    }
}
