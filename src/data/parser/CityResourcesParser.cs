/*
 * Builds a CityResources from a City. Only a city with a positive Id and State 1 gets its stored
 * amounts, resource timestamp and store limits copied in; any other city gets an empty instance.
 */
using dalbelix.data.model;

namespace dalbelix.data.parser {

    /// <summary>
    /// Парсер для обьекта <see cref="CityResources"/>.
    /// </summary>
    public static class CityResourcesParser
    {
        public static CityResources getCityResources(City city)
        {
            CityResources ret = new CityResources();

            if (city.Id < 1) {
                return ret;
            }
            // Productivity and algorithm are not set here, so the getters of the result return 0
            // until a caller sets an algorithm.
            switch (city.State) {
            case 1:
                // only for cities
                ret.setStoreWithTimestamp(
                        city.StoreFood, city.StoreWood, city.StoreIron, city.StoreStone, city.StoreSilver, city.ResourcesTimestamp
                    );
                ret.setMaxStore(
                        city.MaxFood, city.MaxWood, city.MaxIron, city.MaxStone, city.MaxSilver
                    );
                break;
            default:
                break;
            }
            return ret;
        }
    }
}
