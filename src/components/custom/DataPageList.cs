/*
 * Splits a list into pages of a fixed size, keyed from 1 in PageEntityCatalog. It writes the page
 * count into the owning tab control's CurrentMaxPage for its tab id, which the arrow handlers
 * treat as the last page.
 */
using System.Collections.Generic;
using System.Linq;
using dalbelix.components.controls;
using UnityEngine;

namespace dalbelix.components.custom
{
    public class DataPageList<TEntity>
    {
        private readonly List<TEntity> _entities;
        private readonly int _entitiesCountOnPage;
        private readonly int _tabId;
        private readonly TabsInterfaceWithUIGridContent _controlGridContent;
        public Dictionary<int, List<TEntity>> PageEntityCatalog = new Dictionary<int, List<TEntity>>();
        public int PageCount;

        public DataPageList(List<TEntity> entities, int entitiesCountOnPage,
            TabsInterfaceWithUIGridContent controlGridContent, int tabId)
        {
            _entities = entities;
            _entitiesCountOnPage = entitiesCountOnPage;
            _controlGridContent = controlGridContent;
            _tabId = tabId;
            // The catalog is built at once; call UpdateCatalog again after changing the list
            // passed in, since the same list object is kept.
            UpdateCatalog();
        }

        /// <summary>
        /// Обновляет каталог страниц с данными
        /// </summary>
        public void UpdateCatalog()
        {
            var catalogPageNumber = 1;
            var catalogPageLimit = Mathf.CeilToInt(_entities.Count / (float) _entitiesCountOnPage);
            var listOnPage = new List<TEntity>();

            PageEntityCatalog.Clear();
            if (_entities.Count > 0)
            {
                var lastEntity = _entities.Last();
                foreach (var serial in _entities)
                {
                    // Before the last page, a full page is stored when the next entity arrives,
                    // and that entity starts the next page. From the last page number on, entities
                    // are appended, and the page is stored once the last entity is reached.
                    // Example: six entities at three per page give limit 2, page 1 holds entities
                    // 1 to 3 and page 2 holds 4 to 6.
                    if (catalogPageNumber < catalogPageLimit) //адекватные страницы
                    {
                        if (listOnPage.Count < _entitiesCountOnPage)
                        {
                            listOnPage.Add(serial);
                        }
                        else
                        {
                            PageEntityCatalog.Add(catalogPageNumber, listOnPage);
                            listOnPage = new List<TEntity> {serial};
                            catalogPageNumber++;
                        }
                    }
                    else
                    {
                        listOnPage.Add(serial);
                        // Matched with Equals, so an earlier entity equal to the last one stores
                        // the page early; later assignments write the same list under the same
                        // key.
                        if (serial.Equals(lastEntity)) //последняя страница
                        {
                            PageEntityCatalog[catalogPageLimit] = listOnPage;
                        }
                    }
                }
            }

            // Zero for an empty list.
            PageCount = PageEntityCatalog.Keys.Count;
            _controlGridContent.CurrentMaxPage[_tabId] = PageCount;
        }
    }
}
