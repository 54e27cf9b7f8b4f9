/*
 * Holds a showroom's postal address and map position as plain settable strings; nothing here
 * validates or converts them.
 */
namespace Obsalin {
    public class OlxShowroomAddress {
        public string Pincode { set; get; }

        public string addressLine1 { set; get; }

        public string addressLine2 { set; get; }

        public string locality { set; get; }

        public string City { set; get; }

        public string state { set; get; }

        /// <summary>
        /// Coordinates are stored as text, not numbers.
        /// </summary>
        public string latitude { set; get; }

        public string longitude { set; get; }
    }
}
