/*
 * Models a seasons response nesting status, then data.seasons, with one SeasonDetail per season
 * holding title, image and year.
 */
namespace Elmerel.Core
{
    public class SeasonDetail 
    { 
        public string title { get; set; }
        public string image { get; set; }
        public string year { get; set; }
    }

    public class SeasonsList 
    { 
        public SeasonDetail winter { get; set; }
        public SeasonDetail spring { get; set; }
        public SeasonDetail summer { get; set; }
        /// <summary>
        /// Capitalized unlike its siblings; Json.NET's case-insensitive name matching still binds
        /// it to an autumn key.
        /// </summary>
        public SeasonDetail Autumn { get; set; }
    }

    public class DataSeasons 
    { 
        public SeasonsList seasons { get; set; }
    }

    public class Seasons
    {
        public Status status { get; set; }
        public DataSeasons data { get; set; }
    }

}
