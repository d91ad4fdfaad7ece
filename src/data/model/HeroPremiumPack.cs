/*
 * Describes one premium pack, built from a premium item id and then filled from server JSON. The
 * constructor copies Name and Code2 from premiumItemsDict. loadFromJSON uses that Code2 as
 * contentType to pick the rarity and icon rule, so construction must come first. It then totals
 * prize counts by id from the mass array.
 */
using System.Collections.Generic;
using System.Linq;
using com.synelix.json;

namespace dalbelix.data.model
{
    internal class HeroPremiumPack
    {
    	public int premiumItemId;
    	public ServerLocalizedString? name;
    	public string icon;
    	public int packsCount;
    	
    	public int packType;
    	public int rarityType;
    	public string contentType;
    	/// <summary>
    	/// Maps each prize id to its total count across all mass entries.
    	/// </summary>
    	public Dictionary<int, int> prizes = new Dictionary<int, int>();
    	
    	public HeroPremiumPack(int premiumItemId)
    	{
    		this.premiumItemId = premiumItemId;
    		
    		if (GameStateStatic.premiumItemsDict.ContainsKey(premiumItemId))
    		{
    			name = GameStateStatic.premiumItemsDict[premiumItemId].Name;
    			contentType = GameStateStatic.premiumItemsDict[premiumItemId].Code2;
    		}
    	}
    	
    	public void loadFromJSON(JSONObject jso)
    	{
    		packType = jso.getInt("type");
    		packsCount = jso.getInt("packsCount");
    		
    		// Rarity equals the pack type, except for hero packs, which keep only the last decimal
    		// digit. Example: type 23 gives rarity 3.
    		rarityType = packType;
    		
    		switch (contentType)
    		{
    			case "hero_premium_pack":
    				rarityType = packType % 10;
    				
    				// The opened-chest image is read only when the found record has a positive Id;
    				// otherwise the icon is empty.
    				var pct = GameStateStatic.heroPremiumPackMaterialTypeImagesDict.Values
    					.ToList().Find(x => x.PackType == packType);
    				
    				icon = pct.Id > 0 
    					? GameStateStatic.heroPremiumPackMaterialTypeImagesDict[pct.Id].ImageOpenedChest 
    					: string.Empty;
    				break;
    				
    			case "runes_premium_pack":
    				// Runes packs pick the icon from the rarity, which here equals the pack type.
    				// Any other content type leaves icon null.
    				icon = getOpenChestRunesIconByType(rarityType);
    				break;
    		}
    		
    		JSONArray massArray = jso.getJSONArray("mass");
    		
    		if (massArray != null)
    		{
    			for (int i = 0; i < massArray.length(); i++)
    			{
    				JSONObject resourceData = massArray.getObject(i);
    				
    				if (resourceData != null && resourceData.has("id")) 
    				{
    					int id = resourceData.getInt("id");
    					
    					// Entries without an id are skipped, a missing count counts as 1, and
    					// repeated ids add up. Example: entries 7, 7 with count 3, and 9 give {7:
    					// 4, 9: 1}.
    					int count = resourceData.has("count") 
    						? resourceData.getInt("count") 
    						: 1;
    					
    					if (prizes.ContainsKey(id))
    						prizes[id] = prizes[id] + count;
    					else
    						prizes.Add(id, count);
    				}
    			}
    		}
    	}
    	
        public string getOpenChestRunesIconByType(int type)
        {
        	// Types 1 to 5 map to numbered chest images. Type 6 and every other value give an
        	// empty string.
        	switch (type)
        	{
        		case 1:
        			return "premium_chest_1";
        			
        		case 2:
        			return "premium_chest_2";
        			
        		case 3:
        			return "premium_chest_3";
        			
        		case 4:
        			return "premium_chest_4";
        			
        		case 5:
        			return "premium_chest_5";
        			
        		case 6:
        			return string.Empty;
        			
        		default:
        			return string.Empty;
        	}
        }
    }
}
