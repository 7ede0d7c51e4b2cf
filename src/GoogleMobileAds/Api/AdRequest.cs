namespace GoogleMobileAds.Api
{
    /// <summary>
    /// What an ad load asks for; the scripts ask for nothing in particular.
    /// </summary>
    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build()
            {
                return new AdRequest();
            }
        }
    }
}
