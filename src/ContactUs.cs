/*
 * Holds a title and description passed to the contact-us service call.
 */
namespace Housing
{
    public class ContactUs
    {
        public string Title { get; set; }
        public string Description { get; set; }

    }
}
