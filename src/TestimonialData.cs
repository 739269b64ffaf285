/*
 * Carries one testimonial: image, person's name, title, quote text, company logo and a numeric
 * rating.
 */
using Newtonsoft.Json;

namespace Housing
{
    public class TestimonialData
    {
        public string Image { get; set; }
        public string Name { get; set; }
        public string Title { get; set; }
        public string Testimonial { get; set; }
        public string CompanyLogo { get; set; }
        public double Rating { get; set; }
    }
}
