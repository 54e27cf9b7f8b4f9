/*
 * Id, name and phone record that LeadGrid shows as rows.
 */
namespace Obsalin
{
    public class Lead
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string Phone { get; set; }
    }
}
