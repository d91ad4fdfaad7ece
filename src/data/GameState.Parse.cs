/*
 * Applies one server DynamicData message to GameState's in-memory collections and can send a
 * change notice for each key it touches. A first pass over CmdInfo fixes a single mode for the
 * whole message and gathers the field values that the conditional-delete helpers need. A second
 * pass walks Index and, for each listed source, merges records, rebuilds the collection, or hands
 * it to a deleteListData or deleteDictData helper. The work sits between DALBELIXPublisher's
 * StartChanges and FinishChanges, so every Publish call made in this method falls inside that
 * batch. Map-related sources also flag or refresh GlobalMapController, and a publishing run calls
 * UpdateSelfs before the batch is closed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using dalbelix.controllers;
using dalbelix.data;
using dalbelix.data.model;
using UnityEngine;

namespace dalbelix.data
{
    public partial class GameState: MonoBehaviour
    {
        /// <summary>
        /// Applies one server DynamicData update to the in-memory collections. CmdInfo sets the
        /// mode. Index lists which sources are present, and each source's records are read through
        /// the matching accessor on data. With publish true, each touched key is announced through
        /// DALBELIXPublisher and UpdateSelfs runs at the end. With publish false the collections still
        /// change but this method publishes nothing. The result is true only when FinishChanges
        /// reports a count above zero.
        /// </summary>
        private bool Parse(DynamicData data, bool publish = false)
        {
            // When publish is requested and no publisher exists, the method returns before
            // StartChanges. No batch is opened, no collection changes, and the caller gets false.
            if (publish && DALBELIXPublisher.instance == null)
            {
                return false;
            }
            // Opens the change batch that the final statement closes with FinishChanges. Every
            // Publish call below happens between these two calls, and the count FinishChanges
            // returns decides the result.
            DALBELIXPublisher.instance.StartChanges();
            // Holds the mode for the whole message. Each readable CmdInfo overwrites it, so when
            // there are several entries the last non-null one decides the branch for every source
            // in Index. With no CmdInfo at all it stays 0 and is compared like any other mode
            // value.
            var fieldTypeBase = 0;
            // Maps a field name to every integer value sent for it across the qualifying CmdInfo
            // entries. Values for one name from different entries go into one list: an entry
            // sending "Id" with 3 and a later one sending "Id" with 8 give {"Id": [3, 8]}.
            var fieldsInfo = new Dictionary<string, List<int>>();
            for (var i = 0; i < data.CmdInfoLength; i++)
            {
                // A null CmdInfo slot is skipped and leaves the current mode unchanged.
                var cmdInfoNullable = data.CmdInfo(i);
                if (!cmdInfoNullable.HasValue) continue;
                var cmdInfo = cmdInfoNullable.GetValueOrDefault();
                // The mode is stored before the filter below. An entry whose type is too low to
                // contribute fields therefore still becomes the current mode.
                fieldTypeBase = (int) cmdInfo.Type;
                // Types numerically below DeleteWithAnd add nothing to fieldsInfo. Their fields
                // are never read.
                if (fieldTypeBase < (int) DynamicDataFieldModifiers.DeleteWithAnd) continue;
                for (var j = 0; j < cmdInfo.FieldsLength; j++)
                {
                    var field = cmdInfo.Fields(j).GetValueOrDefault();
                    // The list for a name is created once and then shared by later fields with the
                    // same name, in this entry or in later ones.
                    if (!fieldsInfo.ContainsKey(field.FName))
                    {
                        fieldsInfo.Add(field.FName, new List<int>());
                    }
                    // Every value is appended in order, duplicates included. A field whose
                    // FValueLength is 0 still leaves an empty list under its name.
                    for (var k = 0; k < field.FValueLength; k++)
                    {
                        fieldsInfo[field.FName].Add(field.FValue(k));
                    }
                }
            }
            // Each Index entry names one source. Sources are handled in Index order under the
            // single mode chosen above, and a source listed twice is processed twice.
            for (var i = 0; i < data.IndexLength; i++)
            {
                var fieldIndex = data.Index(i);
                // An id that is not defined in DALBELIXDataSources is turned into 0 before the switch.
                // The log lines below still print the raw data.Index(i) next to the converted
                // value.
                var fieldType = (DALBELIXDataSources)(Enum.IsDefined(typeof(DALBELIXDataSources), fieldIndex) ? fieldIndex : 0);
                // Each case reads only its own accessor on data, so record vectors for sources not
                // named in Index are never read.
                switch (fieldType)
                {
                        // Reached for ids outside DALBELIXDataSources and for defined values that
                        // have no case here. Nothing is stored or published, and the map checks
                        // after the switch are still evaluated for this entry.
                        default:
                            // The message goes to the _sb buffer when one exists, stamped with
                            // seconds since _instance._sw started: ElapsedMilliseconds 2350 times
                            // 0.001 prints 2.35. Without a buffer, Unity's console gets a warning
                            // instead.
                            if (_sb != null)
                            {
                                _sb.AppendFormat("{0} Parse. DynamicData parser got unsupported field id: {1} {2}\n",
                                    0.001 * _instance._sw.ElapsedMilliseconds, data.Index(i),
                                    (DALBELIXDataSources)fieldType);
                            }
                            else
                            {
                                UnityEngine.Debug.LogWarning(string.Format("DynamicData parser got unsupported field id: {0} {1}",
                                    data.Index(i), (DALBELIXDataSources) fieldType));
                            }
                            break;

                        // Army records are kept in armysList, one per Id. A mode below Delete
                        // merges incoming records, Delete rebuilds the list from the message, and
                        // DeleteWithAnd and DeleteWithOr defer to the generic helpers. Any of
                        // these also sets the map movement flag after the switch.
                        case DALBELIXDataSources.Army:
                            // Merge mode keeps stored records whose Ids are not in the message, so
                            // an update carrying one army never removes the others.
                            if (fieldTypeBase < (int) DynamicDataFieldModifiers.Delete)
                            {
                                for (var j = 0; j < data.ArmyLength; j++)
                                {
                                    var entry = data.Army(j);
                                    // A null slot in the record vector is passed over, and the
                                    // loop continues with the next index.
                                    if (!entry.HasValue) continue;
                                    var item = entry.GetValueOrDefault();
                                    // Id 0 is treated as no record. It is neither stored nor
                                    // announced.
                                    if (item.Id == 0) continue;
                                    // FindIndex scans the list linearly, so merging m records into
                                    // n stored ones costs up to n times m comparisons. With Ids 4
                                    // and 9 stored and 9 and 12 arriving, 9 is replaced at index 1
                                    // and 12 is appended, leaving 4, 9, 12.
                                    var index = armysList.FindIndex(x => x.Id == item.Id);
                                    if (index >= 0) armysList[index] = item;
                                    else armysList.Add(item);
                                    // Each merged Id is published, whether the record was new or
                                    // replaced and even if its content did not change.
                                    if (publish) DALBELIXPublisher.instance.Publish(fieldType, item.Id);
                                }
                            }
                            else if (fieldTypeBase == (int) DynamicDataFieldModifiers.Delete)
                            {
                                // In Delete mode this dictionary starts as the set of Ids present
                                // before the rebuild and ends as the set that vanished.
                                var deleted = new Dictionary<int, bool>();
                                // The snapshot is taken only when publishing, because the vanished
                                // Ids are needed for nothing else.
                                if (publish)
                                {
                                    foreach (var item in armysList)
                                    {
                                        // Dictionary.Add throws on a repeated key, so armysList
                                        // must hold each Id at most once when this runs.
                                        deleted.Add(item.Id, true);
                                    }
                                }

                                // After this Clear the list holds exactly the incoming non-null,
                                // non-zero records, in message order. An empty Army vector leaves
                                // it empty.
                                armysList.Clear();
                                for (var j = 0; j < data.ArmyLength; j++)
                                {
                                    var entry = data.Army(j);
                                    if (!entry.HasValue) continue;
                                    var item = entry.GetValueOrDefault();
                                    if (item.Id == 0) continue;
                                    armysList.Add(item);
                                    // Ids that came back are struck off. With old Ids 1, 2, 3 and
                                    // incoming 2, 4, the dictionary ends as {1, 3}. Only the
                                    // removed armies are announced; the new 4 and the kept 2 are
                                    // not published by this branch.
                                    if (publish && deleted.ContainsKey(item.Id)) deleted.Remove(item.Id);
                                }

                                if (publish)
                                {
                                    foreach (var key in deleted.Keys)
                                    {
                                        // Each vanished Id is published once, in the dictionary's
                                        // enumeration order.
                                        DALBELIXPublisher.instance.Publish(fieldType, key);
                                    }
                                }
                            }
                            else if (fieldTypeBase == (int) DynamicDataFieldModifiers.DeleteWithAnd)
                            {
                                // The helper receives every collected field value, armysList by
                                // reference, the key property name "Id", the source and the
                                // publish flag.
                                deleteListDataWithAnd<Army>(fieldsInfo, ref armysList, "Id", fieldType, publish);
                            }
                            else if (fieldTypeBase == (int) DynamicDataFieldModifiers.DeleteWithOr)
                            {
                                // DeleteWithOr passes the same arguments to its own helper.
                                deleteListDataWithOr<Army>(fieldsInfo, ref armysList, "Id", fieldType, publish);
                            }
                            // A mode matching none of the four tests leaves armysList exactly as
                            // it was.
                            break;

                        // ArmyTroop records live in armyTroopsList and go through the same
                        // four-way mode handling as Army, keyed by Id.
                        case DALBELIXDataSources.ArmyTroop:
                            if (fieldTypeBase < (int) DynamicDataFieldModifiers.Delete)
                            {
                                for (var j = 0; j < data.ArmyTroopLength; j++)
                                {
                                    var entry = data.ArmyTroop(j);
                                    if (!entry.HasValue) continue;
                                    var item = entry.GetValueOrDefault();
                                    // A record whose Id is 0 is dropped before the lookup, so it
                                    // never reaches armyTroopsList.
                                    if (item.Id == 0) continue;
                                    // A match overwrites the stored record at its own position,
                                    // which keeps list order. Id 30 found at index 2 is replaced
                                    // there, while an unseen Id 31 goes to the end.
                                    var index = armyTroopsList.FindIndex(x => x.Id == item.Id);
                                    if (index >= 0) armyTroopsList[index] = item;
                                    else armyTroopsList.Add(item);
                                    // One notice per incoming troop, keyed by its Id.
                                    if (publish) DALBELIXPublisher.instance.Publish(fieldType, item.Id);
                                }
                            }
                            else if (fieldTypeBase == (int) DynamicDataFieldModifiers.Delete)
                            {
                                // Collects the Ids that Delete mode will remove, so subscribers
                                // hear only about troops that were dropped.
                                var deleted = new Dictionary<int, bool>();
                                if (publish)
                                {
                                    foreach (var item in armyTroopsList)
                                    {
                                        // Throws if armyTroopsList holds the same Id twice, so the
                                        // list must keep Ids unique before a publishing Delete.
                                        deleted.Add(item.Id, true);
                                    }
                                }

                                // After this Clear, armyTroopsList holds only what the message
                                // carries; troops held locally but absent from the message are
                                // gone.
                                armyTroopsList.Clear();
                                for (var j = 0; j < data.ArmyTroopLength; j++)
                                {
                                    var entry = data.ArmyTroop(j);
                                    if (!entry.HasValue) continue;
                                    var item = entry.GetValueOrDefault();
                                    if (item.Id == 0) continue;
                                    armyTroopsList.Add(item);
                                    // With old Ids 10 and 11 and incoming 11, the set ends as
                                    // {10}, the only Id published below.
                                    if (publish && deleted.ContainsKey(item.Id)) deleted.Remove(item.Id);
                                }

                                if (publish)
                                {
                                    foreach (var key in deleted.Keys)
                                    {
                                        DALBELIXPublisher.instance.Publish(fieldType, key);
                                    }
                                }
                            }
                            else if (fieldTypeBase == (int) DynamicDataFieldModifiers.DeleteWithAnd)
                            {
                                // Which records the conditional modes remove is decided inside the
                                // generic helper from fieldsInfo, using "Id" as the key property.
                                deleteListDataWithAnd<ArmyTroop>(fieldsInfo, ref armyTroopsList, "Id", fieldType, publish);
                            }
                            else if (fieldTypeBase == (int) DynamicDataFieldModifiers.DeleteWithOr)
                            {
                                deleteListDataWithOr<ArmyTroop>(fieldsInfo, ref armyTroopsList, "Id", fieldType, publish);
                            }
                            break;

                        // ChatMessage records are kept in chatMessagesList keyed by Id. This list
                        // is separate from redisChatMessages, which the ChatMessageRedis case
                        // fills.
                        case DALBELIXDataSources.ChatMessage:
                            if (fieldTypeBase < (int) DynamicDataFieldModifiers.Delete)
                            {
                                for (var j = 0; j < data.ChatMessageLength; j++)
                                {
                                    var entry = data.ChatMessage(j);
                                    // A missing record at a slot is skipped, so a vector with gaps
                                    // still merges its valid entries.
                                    if (!entry.HasValue) continue;
                                    var item = entry.GetValueOrDefault();
                                    if (item.Id == 0) continue;
                                    // The lookup is linear for each incoming message: a batch of
                                    // 50 messages against 200 stored ones costs up to 10,000 Id
                                    // comparisons.
                                    var index = chatMessagesList.FindIndex(x => x.Id == item.Id);
                                    if (index >= 0) chatMessagesList[index] = item;
                                    else chatMessagesList.Add(item);
                                    // The publish key is the message Id, one notice per merged
                                    // record.
                                    if (publish) DALBELIXPublisher.instance.Publish(fieldType, item.Id);
                                }
                            }
                            else if (fieldTypeBase == (int) DynamicDataFieldModifiers.Delete)
                            {
                                // Delete mode swaps the whole list for the message contents. This
                                // set tracks which old Ids do not return.
                                var deleted = new Dictionary<int, bool>();
                                if (publish)
                                {
                                    foreach (var item in chatMessagesList)
                                    {
                                        deleted.Add(item.Id, true);
                                    }
                                }

                                // The list is rebuilt in message order from here. If
                                // ChatMessageLength is 0 it ends empty and, when publishing, every
                                // old Id is announced.
                                chatMessagesList.Clear();
                                for (var j = 0; j < data.ChatMessageLength; j++)
                                {
                                    var entry = data.ChatMessage(j);
                                    if (!entry.HasValue) continue;
                                    var item = entry.GetValueOrDefault();
                                    if (item.Id == 0) continue;
                                    chatMessagesList.Add(item);
                                    // A message Id that is both old and incoming is removed from
                                    // the set, so only messages that disappeared are announced.
                                    if (publish && deleted.ContainsKey(item.Id)) deleted.Remove(item.Id);
                                }

                                if (publish)
                                {
                                    foreach (var key in deleted.Keys)
                                    {
                                        DALBELIXPublisher.instance.Publish(fieldType, key);
                                    }
                                }
                            }
                            else if (fieldTypeBase == (int) DynamicDataFieldModifiers.DeleteWithAnd)
                            {
                                // Conditional removal goes to deleteListDataWithAnd with the field
                                // values gathered from CmdInfo.
                                deleteListDataWithAnd<ChatMessage>(fieldsInfo, ref chatMessagesList, "Id", fieldType, publish);
                            }
                            else if (fieldTypeBase == (int) DynamicDataFieldModifiers.DeleteWithOr)
                            {
                                deleteListDataWithOr<ChatMessage>(fieldsInfo, ref chatMessagesList, "Id", fieldType, publish);
                            }
                            break;

                        // City records are kept in citysList and matched on Id.
                        case DALBELIXDataSources.City:
                            if (fieldTypeBase < (int) DynamicDataFieldModifiers.Delete)
                            {
                                for (var j = 0; j < data.CityLength; j++)
                                {
                                    var entry = data.City(j);
                                    if (!entry.HasValue) continue;
                                    var item = entry.GetValueOrDefault();
                                    // A City with Id 0 is ignored here and in the rebuild below.
                                    if (item.Id == 0) continue;
                                    // A City found at index i is replaced in place; otherwise Add
                                    // appends, so new cities always land after the existing ones.
                                    var index = citysList.FindIndex(x => x.Id == item.Id);
                                    if (index >= 0) citysList[index] = item;
                                    else citysList.Add(item);
                                    // Published once per incoming City, whether or not it existed
                                    // before.
                                    if (publish) DALBELIXPublisher.instance.Publish(fieldType, item.Id);
                                }
                            }
                            else if (fieldTypeBase == (int) DynamicDataFieldModifiers.Delete)
                            {
                                // In Delete mode, old Ids go into this set when publishing, the
                                // list is rebuilt, and any Ids still in the set afterwards are the
                                // removed cities.
                                var deleted = new Dictionary<int, bool>();
                                if (publish)
                                {
                                    foreach (var item in citysList)
                                    {
                                        // Add throws if citysList holds the same Id twice, so the
                                        // list must keep Ids unique when this runs.
                                        deleted.Add(item.Id, true);
                                    }
                                }

                                citysList.Clear();
                                for (var j = 0; j < data.CityLength; j++)
                                {
                                    var entry = data.City(j);
                                    if (!entry.HasValue) continue;
                                    var item = entry.GetValueOrDefault();
                                    if (item.Id == 0) continue;
                                    citysList.Add(item);
                                    // Example: cities 5 and 6 stored and the message carries only
                                    // 6. citysList becomes [6], and 5 is left in the set to be
                                    // published.
                                    if (publish && deleted.ContainsKey(item.Id)) deleted.Remove(item.Id);
                                }

                                if (publish)
                                {
                                    foreach (var key in deleted.Keys)
                                    {
                                        DALBELIXPublisher.instance.Publish(fieldType, key);
                                    }
                                }
                            }
                            else if (fieldTypeBase == (int) DynamicDataFieldModifiers.DeleteWithAnd)
                            {
                                deleteListDataWithAnd<City>(fieldsInfo, ref citysList, "Id", fieldType, publish);
                            }
                            else if (fieldTypeBase == (int) DynamicDataFieldModifiers.DeleteWithOr)
                            {
                                // DeleteWithOr passes the same inputs as DeleteWithAnd to its own
                                // helper.
                                deleteListDataWithOr<City>(fieldsInfo, ref citysList, "Id", fieldType, publish);
                            }
                            break;

                        // CityBuilding records are kept in cityBuildingsList with Id as the key.
                        case DALBELIXDataSources.CityBuilding:
                            if (fieldTypeBase < (int) DynamicDataFieldModifiers.Delete)
                            {
                                for (var j = 0; j < data.CityBuildingLength; j++)
                                {
                                    var entry = data.CityBuilding(j);
                                    if (!entry.HasValue) continue;
                                    var item = entry.GetValueOrDefault();
                                    // A zero Id means no record; it is neither merged nor
                                    // published.
                                    if (item.Id == 0) continue;
                                    // With buildings 20 and 21 stored and 21 arriving, index 1 is
                                    // overwritten and the list length stays 2.
                                    var index = cityBuildingsList.FindIndex(x => x.Id == item.Id);
                                    if (index >= 0) cityBuildingsList[index] = item;
                                    else cityBuildingsList.Add(item);
                                    // A notice goes out for each merged Id even when the incoming
                                    // record equals the stored one.
                                    if (publish) DALBELIXPublisher.instance.Publish(fieldType, item.Id);
                                }
                            }
                            else if (fieldTypeBase == (int) DynamicDataFieldModifiers.Delete)
                            {
                                // Holds the Ids present before the rebuild; it is filled only when
                                // publishing.
                                var deleted = new Dictionary<int, bool>();
                                if (publish)
                                {
                                    foreach (var item in cityBuildingsList)
                                    {
                                        deleted.Add(item.Id, true);
                                    }
                                }

                                // Clear drops every building, and the loop puts back only the
                                // message's records, so a building that is not resent is removed.
                                cityBuildingsList.Clear();
                                for (var j = 0; j < data.CityBuildingLength; j++)
                                {
                                    var entry = data.CityBuilding(j);
                                    if (!entry.HasValue) continue;
                                    var item = entry.GetValueOrDefault();
                                    if (item.Id == 0) continue;
                                    cityBuildingsList.Add(item);
                                    // Returned Ids are taken out, leaving only removed buildings
                                    // to publish. A building with a new Id is not announced by
                                    // this branch.
                                    if (publish && deleted.ContainsKey(item.Id)) deleted.Remove(item.Id);
                                }

                                if (publish)
                                {
                                    foreach (var key in deleted.Keys)
                                    {
                                        DALBELIXPublisher.instance.Publish(fieldType, key);
                                    }
                                }
                            }
                            else if (fieldTypeBase == (int) DynamicDataFieldModifiers.DeleteWithAnd)
                            {
                                // For DeleteWithAnd, the list is passed by reference together with
                                // fieldsInfo, so the helper works on cityBuildingsList itself.
                                deleteListDataWithAnd<CityBuilding>(fieldsInfo, ref cityBuildingsList, "Id", fieldType, publish);
                            }
                            else if (fieldTypeBase == (int) DynamicDataFieldModifiers.DeleteWithOr)
                            {
                                deleteListDataWithOr<CityBuilding>(fieldsInfo, ref cityBuildingsList, "Id", fieldType, publish);
                            }
                            break;

                        // CityBuildingQueueProduction records are kept in
                        // cityBuildingQueueProductionsList and merged or rebuilt by Id.
                        case DALBELIXDataSources.CityBuildingQueueProduction:
                            if (fieldTypeBase < (int) DynamicDataFieldModifiers.Delete)
                            {
                                for (var j = 0; j < data.CityBuildingQueueProductionLength; j++)
                                {
                                    var entry = data.CityBuildingQueueProduction(j);
                                    if (!entry.HasValue) continue;
                                    var item = entry.GetValueOrDefault();
                                    if (item.Id == 0) continue;
                                    // Example: stored Ids 100 and 101, incoming 101, 102 and 103.
                                    // 101 is overwritten at index 1 and 102 and 103 are appended,
                                    // giving 100, 101, 102, 103, and all three incoming Ids are
                                    // published.
                                    var index = cityBuildingQueueProductionsList.FindIndex(x => x.Id == item.Id);
                                    if (index >= 0) cityBuildingQueueProductionsList[index] = item;
                                    else cityBuildingQueueProductionsList.Add(item);
                                    if (publish) DALBELIXPublisher.instance.Publish(fieldType, item.Id);
                                }
                            }
                            else if (fieldTypeBase == (int) DynamicDataFieldModifiers.Delete)
                            {
                                // Set of old Ids for Delete mode; it stays empty when publish is
                                // false.
                                var deleted = new Dictionary<int, bool>();
                                if (publish)
                                {
                                    foreach (var item in cityBuildingQueueProductionsList)
                                    {
                                        deleted.Add(item.Id, true);
                                    }
                                }

                                // The list ends as exactly the incoming records. A record repeated
                                // within the message is kept twice, because this rebuild does no
                                // lookup.
                                cityBuildingQueueProductionsList.Clear();
                                for (var j = 0; j < data.CityBuildingQueueProductionLength; j++)
                                {
                                    var entry = data.CityBuildingQueueProduction(j);
                                    if (!entry.HasValue) continue;
                                    var item = entry.GetValueOrDefault();
                                    if (item.Id == 0) continue;
                                    cityBuildingQueueProductionsList.Add(item);
                                    if (publish && deleted.ContainsKey(item.Id)) deleted.Remove(item.Id);
                                }

                                if (publish)
                                {
                                    foreach (var key in deleted.Keys)
                                    {
                                        // Each Id left in the set was present before the rebuild
                                        // and is absent now.
                                        DALBELIXPublisher.instance.Publish(fieldType, key);
                                    }
                                }
                            }
                            else if (fieldTypeBase == (int) DynamicDataFieldModifiers.DeleteWithAnd)
                            {
                                // The conditional delete modes hand the list to the generic
                                // helpers with "Id" as the key property.
                                deleteListDataWithAnd<CityBuildingQueueProduction>(fieldsInfo, ref cityBuildingQueueProductionsList, "Id", fieldType, publish);
                            }
                            else if (fieldTypeBase == (int) DynamicDataFieldModifiers.DeleteWithOr)
                            {
                                deleteListDataWithOr<CityBuildingQueueProduction>(fieldsInfo, ref cityBuildingQueueProductionsList, "Id", fieldType, publish);
                            }
                            break;

                        // CityProductivity records are kept in cityProductivitysList by Id.
                        case DALBELIXDataSources.CityProductivity:
                            if (fieldTypeBase < (int) DynamicDataFieldModifiers.Delete)
                            {
                                for (var j = 0; j < data.CityProductivityLength; j++)
                                {
                                    var entry = data.CityProductivity(j);
                                    if (!entry.HasValue) continue;
                                    var item = entry.GetValueOrDefault();
                                    // The Id 0 check runs before FindIndex, so a zero-Id record
                                    // can never replace a stored one.
                                    if (item.Id == 0) continue;
                                    var index = cityProductivitysList.FindIndex(x => x.Id == item.Id);
                                    if (index >= 0) cityProductivitysList[index] = item;
                                    else cityProductivitysList.Add(item);
                                    // One Publish per record, keyed by the record's Id.
                                    if (publish) DALBELIXPublisher.instance.Publish(fieldType, item.Id);
                                }
                            }
                            else if (fieldTypeBase == (int) DynamicDataFieldModifiers.Delete)
                            {
                                // Delete mode replaces cityProductivitysList wholesale; this set
                                // remembers the old Ids for the notices.
                                var deleted = new Dictionary<int, bool>();
                                if (publish)
                                {
                                    foreach (var item in cityProductivitysList)
                                    {
                                        deleted.Add(item.Id, true);
                                    }
                                }

                                cityProductivitysList.Clear();
                                for (var j = 0; j < data.CityProductivityLength; j++)
                                {
                                    var entry = data.CityProductivity(j);
                                    if (!entry.HasValue) continue;
                                    var item = entry.GetValueOrDefault();
                                    if (item.Id == 0) continue;
                                    cityProductivitysList.Add(item);
                                    // With old Ids 7, 8, 9 and incoming 9, the set ends as {7, 8},
                                    // the two Ids published below.
                                    if (publish && deleted.ContainsKey(item.Id)) deleted.Remove(item.Id);
                                }

                                if (publish)
                                {
                                    foreach (var key in deleted.Keys)
                                    {
                                        DALBELIXPublisher.instance.Publish(fieldType, key);
                                    }
                                }
                            }
                            else if (fieldTypeBase == (int) DynamicDataFieldModifiers.DeleteWithAnd)
                            {
                                // Conditional deletes depend on the values collected in
                                // fieldsInfo. If no qualifying CmdInfo sent fields, the helper
                                // receives an empty map.
                                deleteListDataWithAnd<CityProductivity>(fieldsInfo, ref cityProductivitysList, "Id", fieldType, publish);
                            }
                            else if (fieldTypeBase == (int) DynamicDataFieldModifiers.DeleteWithOr)
                            {
                                deleteListDataWithOr<CityProductivity>(fieldsInfo, ref cityProductivitysList, "Id", fieldType, publish);
                            }
                            break;

                        // CityQueueBuilding records are kept in cityQueueBuildingsList, keyed by
                        // Id.
                        case DALBELIXDataSources.CityQueueBuilding:
                            if (fieldTypeBase < (int) DynamicDataFieldModifiers.Delete)
                            {
                                for (var j = 0; j < data.CityQueueBuildingLength; j++)
                                {
                                    var entry = data.CityQueueBuilding(j);
                                    if (!entry.HasValue) continue;
                                    var item = entry.GetValueOrDefault();
                                    if (item.Id == 0) continue;
                                    // Matching uses Id only; every other property of the stored
                                    // record is replaced by the incoming one.
                                    var index = cityQueueBuildingsList.FindIndex(x => x.Id == item.Id);
                                    if (index >= 0) cityQueueBuildingsList[index] = item;
                                    else cityQueueBuildingsList.Add(item);
                                    // The notice key is the Id used for matching.
                                    if (publish) DALBELIXPublisher.instance.Publish(fieldType, item.Id);
                                }
                            }
                            else if (fieldTypeBase == (int) DynamicDataFieldModifiers.Delete)
                            {
                                // Delete mode starts here. The set fills only when publishing, and
                                // Add in the loop below needs unique Ids in
                                // cityQueueBuildingsList.
                                var deleted = new Dictionary<int, bool>();
                                if (publish)
                                {
                                    foreach (var item in cityQueueBuildingsList)
                                    {
                                        deleted.Add(item.Id, true);
                                    }
                                }

                                // An empty CityQueueBuilding vector in Delete mode empties the
                                // list.
                                cityQueueBuildingsList.Clear();
                                for (var j = 0; j < data.CityQueueBuildingLength; j++)
                                {
                                    var entry = data.CityQueueBuilding(j);
                                    if (!entry.HasValue) continue;
                                    var item = entry.GetValueOrDefault();
                                    if (item.Id == 0) continue;
                                    cityQueueBuildingsList.Add(item);
                                    // Old Ids that reappear are removed from the set; new Ids
                                    // never entered it, so they are not published here.
                                    if (publish && deleted.ContainsKey(item.Id)) deleted.Remove(item.Id);
                                }

                                if (publish)
                                {
                                    foreach (var key in deleted.Keys)
                                    {
                                        DALBELIXPublisher.instance.Publish(fieldType, key);
                                    }
                                }
                            }
                            else if (fieldTypeBase == (int) DynamicDataFieldModifiers.DeleteWithAnd)
                            {
                                // The DeleteWithAnd helper gets the list by reference and "Id" as
                                // its key name.
                                deleteListDataWithAnd<CityQueueBuilding>(fieldsInfo, ref cityQueueBuildingsList, "Id", fieldType, publish);
                            }
                            else if (fieldTypeBase == (int) DynamicDataFieldModifiers.DeleteWithOr)
                            {
                                deleteListDataWithOr<CityQueueBuilding>(fieldsInfo, ref cityQueueBuildingsList, "Id", fieldType, publish);
                            }
                            break;

                        // CityQueueBuildingDestroy records are kept in
                        // cityQueueBuildingDestroysList, keyed by Id.
                        case DALBELIXDataSources.CityQueueBuildingDestroy:
                            if (fieldTypeBase < (int) DynamicDataFieldModifiers.Delete)
                            {
                                for (var j = 0; j < data.CityQueueBuildingDestroyLength; j++)
                                {
                                    var entry = data.CityQueueBuildingDestroy(j);
                                    if (!entry.HasValue) continue;
                                    var item = entry.GetValueOrDefault();
                                    if (item.Id == 0) continue;
                                    // Replace-or-append merge: if Id 2 arrives twice in one
                                    // message, the second copy overwrites the first at the same
                                    // index.
                                    var index = cityQueueBuildingDestroysList.FindIndex(x => x.Id == item.Id);
                                    if (index >= 0) cityQueueBuildingDestroysList[index] = item;
                                    else cityQueueBuildingDestroysList.Add(item);
                                    // Both copies in that example are published, so Id 2 is
                                    // announced twice.
                                    if (publish) DALBELIXPublisher.instance.Publish(fieldType, item.Id);
                                }
                            }
                            else if (fieldTypeBase == (int) DynamicDataFieldModifiers.Delete)
                            {
                                // Before clearing, the current Ids are copied here when notices
                                // are wanted.
                                var deleted = new Dictionary<int, bool>();
                                if (publish)
                                {
                                    foreach (var item in cityQueueBuildingDestroysList)
                                    {
                                        deleted.Add(item.Id, true);
                                    }
                                }

                                // The rebuild keeps the message order, not the previous list
                                // order.
                                cityQueueBuildingDestroysList.Clear();
                                for (var j = 0; j < data.CityQueueBuildingDestroyLength; j++)
                                {
                                    var entry = data.CityQueueBuildingDestroy(j);
                                    if (!entry.HasValue) continue;
                                    var item = entry.GetValueOrDefault();
                                    if (item.Id == 0) continue;
                                    cityQueueBuildingDestroysList.Add(item);
                                    // A queue entry whose Id returns in the message is kept quiet;
                                    // only entries that are gone stay in the set.
                                    if (publish && deleted.ContainsKey(item.Id)) deleted.Remove(item.Id);
                                }

                                if (publish)
                                {
                                    foreach (var key in deleted.Keys)
                                    {
                                        DALBELIXPublisher.instance.Publish(fieldType, key);
                                    }
                                }
                            }
                            else if (fieldTypeBase == (int) DynamicDataFieldModifiers.DeleteWithAnd)
                            {
                                deleteListDataWithAnd<CityQueueBuildingDestroy>(fieldsInfo, ref cityQueueBuildingDestroysList, "Id", fieldType, publish);
                            }
                            else if (fieldTypeBase == (int) DynamicDataFieldModifiers.DeleteWithOr)
                            {
                                // DeleteWithOr uses the same fieldsInfo and key name as the And
                                // variant.
                                deleteListDataWithOr<CityQueueBuildingDestroy>(fieldsInfo, ref cityQueueBuildingDestroysList, "Id", fieldType, publish);
                            }
                            break;

                        // CityQueueMercenaries records are kept in cityQueueMercenariesList, keyed
                        // by Id.
                        case DALBELIXDataSources.CityQueueMercenaries:
                            if (fieldTypeBase < (int) DynamicDataFieldModifiers.Delete)
                            {
                                for (var j = 0; j < data.CityQueueMercenariesLength; j++)
                                {
                                    var entry = data.CityQueueMercenaries(j);
                                    if (!entry.HasValue) continue;
                                    var item = entry.GetValueOrDefault();
                                    // Zero Ids are filtered first, so the lookup below never
                                    // searches for 0.
                                    if (item.Id == 0) continue;
                                    // Stored order 3, 1, 2 with 1 incoming replaces index 1 and
                                    // leaves the order 3, 1, 2.
                                    var index = cityQueueMercenariesList.FindIndex(x => x.Id == item.Id);
                                    if (index >= 0) cityQueueMercenariesList[index] = item;
                                    else cityQueueMercenariesList.Add(item);
                                    if (publish) DALBELIXPublisher.instance.Publish(fieldType, item.Id);
                                }
                            }
                            else if (fieldTypeBase == (int) DynamicDataFieldModifiers.Delete)
                            {
                                // Delete mode keeps only the message's mercenary records; this set
                                // records the old Ids so removals can be published.
                                var deleted = new Dictionary<int, bool>();
                                if (publish)
                                {
                                    foreach (var item in cityQueueMercenariesList)
                                    {
                                        deleted.Add(item.Id, true);
                                    }
                                }

                                // Any stored record not repeated in the message is lost at this
                                // Clear.
                                cityQueueMercenariesList.Clear();
                                for (var j = 0; j < data.CityQueueMercenariesLength; j++)
                                {
                                    var entry = data.CityQueueMercenaries(j);
                                    if (!entry.HasValue) continue;
                                    var item = entry.GetValueOrDefault();
                                    if (item.Id == 0) continue;
                                    cityQueueMercenariesList.Add(item);
                                    // With old Ids 3, 1, 2 and incoming 2, Ids 3 and 1 remain in
                                    // the set.
                                    if (publish && deleted.ContainsKey(item.Id)) deleted.Remove(item.Id);
                                }

                                if (publish)
                                {
                                    foreach (var key in deleted.Keys)
                                    {
                                        // Those remaining Ids are published one by one under the
                                        // CityQueueMercenaries source.
                                        DALBELIXPublisher.instance.Publish(fieldType, key);
                                    }
                                }
                            }
                            else if (fieldTypeBase == (int) DynamicDataFieldModifiers.DeleteWithAnd)
                            {
                                // Conditional deletion happens inside the helper, driven by
                                // fieldsInfo.
                                deleteListDataWithAnd<CityQueueMercenaries>(fieldsInfo, ref cityQueueMercenariesList, "Id", fieldType, publish);
                            }
                            else if (fieldTypeBase == (int) DynamicDataFieldModifiers.DeleteWithOr)
                            {
                                deleteListDataWithOr<CityQueueMercenaries>(fieldsInfo, ref cityQueueMercenariesList, "Id", fieldType, publish);
                            }
                            break;

                        // CityQueueRoom records are kept in cityQueueRoomsList, keyed by Id.
                        case DALBELIXDataSources.CityQueueRoom:
                            if (fieldTypeBase < (int) DynamicDataFieldModifiers.Delete)
                            {
                                for (var j = 0; j < data.CityQueueRoomLength; j++)
                                {
                                    var entry = data.CityQueueRoom(j);
                                    if (!entry.HasValue) continue;
                                    var item = entry.GetValueOrDefault();
                                    // A room queue record with Id 0 is discarded in merge mode and
                                    // in Delete mode alike.
                                    if (item.Id == 0) continue;
                                    // Each incoming record costs one linear scan of
                                    // cityQueueRoomsList.
                                    var index = cityQueueRoomsList.FindIndex(x => x.Id == item.Id);
                                    if (index >= 0) cityQueueRoomsList[index] = item;
                                    else cityQueueRoomsList.Add(item);
                                    // Published even when the stored record was already identical.
                                    if (publish) DALBELIXPublisher.instance.Publish(fieldType, item.Id);
                                }
                            }
                            else if (fieldTypeBase == (int) DynamicDataFieldModifiers.Delete)
                            {
                                // In Delete mode the set of previous Ids is built only when
                                // publish is true.
                                var deleted = new Dictionary<int, bool>();
                                if (publish)
                                {
                                    foreach (var item in cityQueueRoomsList)
                                    {
                                        deleted.Add(item.Id, true);
                                    }
                                }

                                // cityQueueRoomsList is emptied and then refilled from the message
                                // in order.
                                cityQueueRoomsList.Clear();
                                for (var j = 0; j < data.CityQueueRoomLength; j++)
                                {
                                    var entry = data.CityQueueRoom(j);
                                    if (!entry.HasValue) continue;
                                    var item = entry.GetValueOrDefault();
                                    if (item.Id == 0) continue;
                                    cityQueueRoomsList.Add(item);
                                    // Incoming Ids that also existed before are removed from the
                                    // set; brand-new Ids were never in it.
                                    if (publish && deleted.ContainsKey(item.Id)) deleted.Remove(item.Id);
                                }

                                if (publish)
                                {
                                    foreach (var key in deleted.Keys)
                                    {
                                        DALBELIXPublisher.instance.Publish(fieldType, key);
                                    }
                                }
                            }
                            else if (fieldTypeBase == (int) DynamicDataFieldModifiers.DeleteWithAnd)
                            {
                                // "Id" names the key property the helper uses for this list.
                                deleteListDataWithAnd<CityQueueRoom>(fieldsInfo, ref cityQueueRoomsList, "Id", fieldType, publish);
                            }
                            else if (fieldTypeBase == (int) DynamicDataFieldModifiers.DeleteWithOr)
                            {
                                deleteListDataWithOr<CityQueueRoom>(fieldsInfo, ref cityQueueRoomsList, "Id", fieldType, publish);
                            }
                            break;

                        // CityQueueScience records are kept in cityQueueSciencesList, keyed by Id.
                        case DALBELIXDataSources.CityQueueScience:
                            if (fieldTypeBase < (int) DynamicDataFieldModifiers.Delete)
                            {
                                for (var j = 0; j < data.CityQueueScienceLength; j++)
                                {
                                    var entry = data.CityQueueScience(j);
                                    if (!entry.HasValue) continue;
                                    var item = entry.GetValueOrDefault();
                                    if (item.Id == 0) continue;
                                    // An incoming Id already stored replaces that record in place;
                                    // a new Id is appended.
                                    var index = cityQueueSciencesList.FindIndex(x => x.Id == item.Id);
                                    if (index >= 0) cityQueueSciencesList[index] = item;
                                    else cityQueueSciencesList.Add(item);
                                    // The notice carries the science queue record's Id.
                                    if (publish) DALBELIXPublisher.instance.Publish(fieldType, item.Id);
                                }
                            }
                            else if (fieldTypeBase == (int) DynamicDataFieldModifiers.Delete)
                            {
                                // Delete mode: the previous Ids are remembered so that the ones
                                // missing from the message can be announced.
                                var deleted = new Dictionary<int, bool>();
                                if (publish)
                                {
                                    foreach (var item in cityQueueSciencesList)
                                    {
                                        // Duplicate Ids in cityQueueSciencesList would make this
                                        // Add throw.
                                        deleted.Add(item.Id, true);
                                    }
                                }

                                cityQueueSciencesList.Clear();
                                for (var j = 0; j < data.CityQueueScienceLength; j++)
                                {
                                    var entry = data.CityQueueScience(j);
                                    if (!entry.HasValue) continue;
                                    var item = entry.GetValueOrDefault();
                                    if (item.Id == 0) continue;
                                    cityQueueSciencesList.Add(item);
                                    // Old Ids 40 and 41 with incoming 41 and 42: the list becomes
                                    // 41, 42 and only 40 is published.
                                    if (publish && deleted.ContainsKey(item.Id)) deleted.Remove(item.Id);
                                }

                                if (publish)
                                {
                                    foreach (var key in deleted.Keys)
                                    {
                                        DALBELIXPublisher.instance.Publish(fieldType, key);
                                    }
                                }
                            }
                            else if (fieldTypeBase == (int) DynamicDataFieldModifiers.DeleteWithAnd)
                            {
                                // Conditional deletes pass fieldsInfo and "Id" to the helper.
                                deleteListDataWithAnd<CityQueueScience>(fieldsInfo, ref cityQueueSciencesList, "Id", fieldType, publish);
                            }
                            else if (fieldTypeBase == (int) DynamicDataFieldModifiers.DeleteWithOr)
                            {
                                deleteListDataWithOr<CityQueueScience>(fieldsInfo, ref cityQueueSciencesList, "Id", fieldType, publish);
                            }
                            break;

                        // CityResearch records are kept in cityResearchsList, keyed by Id.
                        case DALBELIXDataSources.CityResearch:
                            if (fieldTypeBase < (int) DynamicDataFieldModifiers.Delete)
                            {
                                for (var j = 0; j < data.CityResearchLength; j++)
                                {
                                    var entry = data.CityResearch(j);
                                    if (!entry.HasValue) continue;
                                    var item = entry.GetValueOrDefault();
                                    // A research record with Id 0 is never stored.
                                    if (item.Id == 0) continue;
                                    // The lookup uses the record Id; with Ids 11, 12, 13 stored
                                    // and 13 arriving, index 2 is replaced.
                                    var index = cityResearchsList.FindIndex(x => x.Id == item.Id);
                                    if (index >= 0) cityResearchsList[index] = item;
                                    else cityResearchsList.Add(item);
                                    // One notice per incoming research record.
                                    if (publish) DALBELIXPublisher.instance.Publish(fieldType, item.Id);
                                }
                            }
                            else if (fieldTypeBase == (int) DynamicDataFieldModifiers.Delete)
                            {
                                // Delete mode rebuilds the list, and this set ends holding the Ids
                                // that disappeared.
                                var deleted = new Dictionary<int, bool>();
                                if (publish)
                                {
                                    foreach (var item in cityResearchsList)
                                    {
                                        deleted.Add(item.Id, true);
                                    }
                                }

                                // After Clear and the loop, the list order equals the message
                                // order.
                                cityResearchsList.Clear();
                                for (var j = 0; j < data.CityResearchLength; j++)
                                {
                                    var entry = data.CityResearch(j);
                                    if (!entry.HasValue) continue;
                                    var item = entry.GetValueOrDefault();
                                    if (item.Id == 0) continue;
                                    cityResearchsList.Add(item);
                                    // A research Id present both before and after is struck from
                                    // the set.
                                    if (publish && deleted.ContainsKey(item.Id)) deleted.Remove(item.Id);
                                }

                                if (publish)
                                {
                                    foreach (var key in deleted.Keys)
                                    {
                                        DALBELIXPublisher.instance.Publish(fieldType, key);
                                    }
                                }
                            }
                            else if (fieldTypeBase == (int) DynamicDataFieldModifiers.DeleteWithAnd)
                            {
                                // DeleteWithAnd receives cityResearchsList by reference along with
                                // the collected field values.
                                deleteListDataWithAnd<CityResearch>(fieldsInfo, ref cityResearchsList, "Id", fieldType, publish);
                            }
                            else if (fieldTypeBase == (int) DynamicDataFieldModifiers.DeleteWithOr)
                            {
                                deleteListDataWithOr<CityResearch>(fieldsInfo, ref cityResearchsList, "Id", fieldType, publish);
                            }
                            break;

                        // CityRoom records are kept in cityRoomsList, keyed by Id.
                        case DALBELIXDataSources.CityRoom:
                            if (fieldTypeBase < (int) DynamicDataFieldModifiers.Delete)
                            {
                                for (var j = 0; j < data.CityRoomLength; j++)
                                {
                                    var entry = data.CityRoom(j);
                                    if (!entry.HasValue) continue;
                                    var item = entry.GetValueOrDefault();
                                    // Null slots and zero Ids are both skipped before any change.
                                    if (item.Id == 0) continue;
                                    // A new room Id is appended after all existing rooms; a known
                                    // one keeps its index.
                                    var index = cityRoomsList.FindIndex(x => x.Id == item.Id);
                                    if (index >= 0) cityRoomsList[index] = item;
                                    else cityRoomsList.Add(item);
                                    // The room Id is the notice key.
                                    if (publish) DALBELIXPublisher.instance.Publish(fieldType, item.Id);
                                }
                            }
                            else if (fieldTypeBase == (int) DynamicDataFieldModifiers.Delete)
                            {
                                // Delete mode: previous room Ids, gathered only when notices are
                                // sent.
                                var deleted = new Dictionary<int, bool>();
                                if (publish)
                                {
                                    foreach (var item in cityRoomsList)
                                    {
                                        deleted.Add(item.Id, true);
                                    }
                                }

                                // All rooms are removed, then only the message's rooms are put
                                // back.
                                cityRoomsList.Clear();
                                for (var j = 0; j < data.CityRoomLength; j++)
                                {
                                    var entry = data.CityRoom(j);
                                    if (!entry.HasValue) continue;
                                    var item = entry.GetValueOrDefault();
                                    if (item.Id == 0) continue;
                                    cityRoomsList.Add(item);
                                    // A room Id seen both before and now is not announced; one
                                    // that vanished is.
                                    if (publish && deleted.ContainsKey(item.Id)) deleted.Remove(item.Id);
                                }

                                if (publish)
                                {
                                    foreach (var key in deleted.Keys)
                                    {
                                        DALBELIXPublisher.instance.Publish(fieldType, key);
                                    }
                                }
                            }
                            else if (fieldTypeBase == (int) DynamicDataFieldModifiers.DeleteWithAnd)
                            {
                                // Conditional removal is handled by the generic list helper with
                                // "Id" as the key.
                                deleteListDataWithAnd<CityRoom>(fieldsInfo, ref cityRoomsList, "Id", fieldType, publish);
                            }
                            else if (fieldTypeBase == (int) DynamicDataFieldModifiers.DeleteWithOr)
                            {
                                deleteListDataWithOr<CityRoom>(fieldsInfo, ref cityRoomsList, "Id", fieldType, publish);
                            }
                            break;

                        // CityRoomBonus records are kept in cityRoomBonusList, keyed by Id. This
                        // is separate from the roomBonuses dictionary filled further down.
                        case DALBELIXDataSources.CityRoomBonus:
                            if (fieldTypeBase < (int) DynamicDataFieldModifiers.Delete)
                            {
                                for (var j = 0; j < data.CityRoomBonusLength; j++)
                                {
                                    var entry = data.CityRoomBonus(j);
                                    if (!entry.HasValue) continue;
                                    var item = entry.GetValueOrDefault();
                                    // An entry with Id 0 is ignored.
                                    if (item.Id == 0) continue;
                                    // Linear match on Id; 10 incoming records against 30 stored
                                    // cost up to 300 comparisons.
                                    var index = cityRoomBonusList.FindIndex(x => x.Id == item.Id);
                                    if (index >= 0) cityRoomBonusList[index] = item;
                                    else cityRoomBonusList.Add(item);
                                    // One notice per incoming CityRoomBonus.
                                    if (publish) DALBELIXPublisher.instance.Publish(fieldType, item.Id);
                                }
                            }
                            else if (fieldTypeBase == (int) DynamicDataFieldModifiers.Delete)
                            {
                                // Delete mode rebuilds cityRoomBonusList; this set records the old
                                // Ids for the removal notices.
                                var deleted = new Dictionary<int, bool>();
                                if (publish)
                                {
                                    foreach (var item in cityRoomBonusList)
                                    {
                                        deleted.Add(item.Id, true);
                                    }
                                }

                                // An empty CityRoomBonus vector leaves the list empty after this.
                                cityRoomBonusList.Clear();
                                for (var j = 0; j < data.CityRoomBonusLength; j++)
                                {
                                    var entry = data.CityRoomBonus(j);
                                    if (!entry.HasValue) continue;
                                    var item = entry.GetValueOrDefault();
                                    if (item.Id == 0) continue;
                                    cityRoomBonusList.Add(item);
                                    // Only Ids absent from the message stay in the set to be
                                    // published.
                                    if (publish && deleted.ContainsKey(item.Id)) deleted.Remove(item.Id);
                                }

                                if (publish)
                                {
                                    foreach (var key in deleted.Keys)
                                    {
                                        DALBELIXPublisher.instance.Publish(fieldType, key);
                                    }
                                }
                            }
                            else if (fieldTypeBase == (int) DynamicDataFieldModifiers.DeleteWithAnd)
                            {
                                // The helper applies the DeleteWithAnd conditions from fieldsInfo
                                // to this list.
                                deleteListDataWithAnd<CityRoomBonus>(fieldsInfo, ref cityRoomBonusList, "Id", fieldType, publish);
                            }
                            else if (fieldTypeBase == (int) DynamicDataFieldModifiers.DeleteWithOr)
                            {
                                deleteListDataWithOr<CityRoomBonus>(fieldsInfo, ref cityRoomBonusList, "Id", fieldType, publish);
                            }
                            break;

                        // CityScience records are kept in citySciencesList, keyed by Id.
                        case DALBELIXDataSources.CityScience:
                            if (fieldTypeBase < (int) DynamicDataFieldModifiers.Delete)
                            {
                                for (var j = 0; j < data.CityScienceLength; j++)
                                {
                                    var entry = data.CityScience(j);
                                    if (!entry.HasValue) continue;
                                    var item = entry.GetValueOrDefault();
                                    // Zero Id is treated as an empty record.
                                    if (item.Id == 0) continue;
                                    // Existing science record at index i is overwritten; otherwise
                                    // it is appended.
                                    var index = citySciencesList.FindIndex(x => x.Id == item.Id);
                                    if (index >= 0) citySciencesList[index] = item;
                                    else citySciencesList.Add(item);
                                    // Published per incoming Id, new or replaced.
                                    if (publish) DALBELIXPublisher.instance.Publish(fieldType, item.Id);
                                }
                            }
                            else if (fieldTypeBase == (int) DynamicDataFieldModifiers.Delete)
                            {
                                // Old Ids are saved here when publishing so that dropped records
                                // can be announced.
                                var deleted = new Dictionary<int, bool>();
                                if (publish)
                                {
                                    foreach (var item in citySciencesList)
                                    {
                                        deleted.Add(item.Id, true);
                                    }
                                }

                                // From this point the list contains only the message's records.
                                citySciencesList.Clear();
                                for (var j = 0; j < data.CityScienceLength; j++)
                                {
                                    var entry = data.CityScience(j);
                                    if (!entry.HasValue) continue;
                                    var item = entry.GetValueOrDefault();
                                    if (item.Id == 0) continue;
                                    citySciencesList.Add(item);
                                    // Old Ids 2 and 5 with incoming 5, 6 leave {2} to publish.
                                    if (publish && deleted.ContainsKey(item.Id)) deleted.Remove(item.Id);
                                }

                                if (publish)
                                {
                                    foreach (var key in deleted.Keys)
                                    {
                                        DALBELIXPublisher.instance.Publish(fieldType, key);
                                    }
                                }
                            }
                            else if (fieldTypeBase == (int) DynamicDataFieldModifiers.DeleteWithAnd)
                            {
                                deleteListDataWithAnd<CityScience>(fieldsInfo, ref citySciencesList, "Id", fieldType, publish);
                            }
                            else if (fieldTypeBase == (int) DynamicDataFieldModifiers.DeleteWithOr)
                            {
                                // The Or variant gets the same list, field values and key name.
                                deleteListDataWithOr<CityScience>(fieldsInfo, ref citySciencesList, "Id", fieldType, publish);
                            }
                            break;

                        // CityTroop records are kept in cityTroopsList, keyed by Id.
                        case DALBELIXDataSources.CityTroop:
                            if (fieldTypeBase < (int) DynamicDataFieldModifiers.Delete)
                            {
                                for (var j = 0; j < data.CityTroopLength; j++)
                                {
                                    var entry = data.CityTroop(j);
                                    if (!entry.HasValue) continue;
                                    var item = entry.GetValueOrDefault();
                                    // Records with Id 0 never enter cityTroopsList.
                                    if (item.Id == 0) continue;
                                    // An incoming troop Id already present overwrites that entry
                                    // without changing its position.
                                    var index = cityTroopsList.FindIndex(x => x.Id == item.Id);
                                    if (index >= 0) cityTroopsList[index] = item;
                                    else cityTroopsList.Add(item);
                                    // A notice for every merged troop Id.
                                    if (publish) DALBELIXPublisher.instance.Publish(fieldType, item.Id);
                                }
                            }
                            else if (fieldTypeBase == (int) DynamicDataFieldModifiers.Delete)
                            {
                                // Delete mode treats the message as the full new set of troops.
                                var deleted = new Dictionary<int, bool>();
                                if (publish)
                                {
                                    foreach (var item in cityTroopsList)
                                    {
                                        deleted.Add(item.Id, true);
                                    }
                                }

                                // Everything stored is cleared before the incoming troops are
                                // added back.
                                cityTroopsList.Clear();
                                for (var j = 0; j < data.CityTroopLength; j++)
                                {
                                    var entry = data.CityTroop(j);
                                    if (!entry.HasValue) continue;
                                    var item = entry.GetValueOrDefault();
                                    if (item.Id == 0) continue;
                                    cityTroopsList.Add(item);
                                    // Troop Ids that survive are removed from the set so they are
                                    // not announced.
                                    if (publish && deleted.ContainsKey(item.Id)) deleted.Remove(item.Id);
                                }

                                if (publish)
                                {
                                    foreach (var key in deleted.Keys)
                                    {
                                        DALBELIXPublisher.instance.Publish(fieldType, key);
                                    }
                                }
                            }
                            else if (fieldTypeBase == (int) DynamicDataFieldModifiers.DeleteWithAnd)
                            {
                                // The conditional modes pass the list by reference to the generic
                                // helpers.
                                deleteListDataWithAnd<CityTroop>(fieldsInfo, ref cityTroopsList, "Id", fieldType, publish);
                            }
                            else if (fieldTypeBase == (int) DynamicDataFieldModifiers.DeleteWithOr)
                            {
                                deleteListDataWithOr<CityTroop>(fieldsInfo, ref cityTroopsList, "Id", fieldType, publish);
                            }
                            break;

                        // Clan records are kept in clansList, keyed by Id.
                        case DALBELIXDataSources.Clan:
                            if (fieldTypeBase < (int) DynamicDataFieldModifiers.Delete)
                            {
                                for (var j = 0; j < data.ClanLength; j++)
                                {
                                    var entry = data.Clan(j);
                                    if (!entry.HasValue) continue;
                                    var item = entry.GetValueOrDefault();
                                    // A Clan with Id 0 is skipped.
                                    if (item.Id == 0) continue;
                                    // Stored clans 1, 2 with incoming 2, 3 give 1, 2, 3, where 2
                                    // was replaced in place.
                                    var index = clansList.FindIndex(x => x.Id == item.Id);
                                    if (index >= 0) clansList[index] = item;
                                    else clansList.Add(item);
                                    // Both 2 and 3 in that example are published.
                                    if (publish) DALBELIXPublisher.instance.Publish(fieldType, item.Id);
                                }
                            }
                            else if (fieldTypeBase == (int) DynamicDataFieldModifiers.Delete)
                            {
                                // Delete mode: the Ids of the clans held before the rebuild, when
                                // publishing.
                                var deleted = new Dictionary<int, bool>();
                                if (publish)
                                {
                                    foreach (var item in clansList)
                                    {
                                        // clansList must not repeat an Id here, or Add throws.
                                        deleted.Add(item.Id, true);
                                    }
                                }

                                // The list is emptied and then filled with the message's clans
                                // only.
                                clansList.Clear();
                                for (var j = 0; j < data.ClanLength; j++)
                                {
                                    var entry = data.Clan(j);
                                    if (!entry.HasValue) continue;
                                    var item = entry.GetValueOrDefault();
                                    if (item.Id == 0) continue;
                                    clansList.Add(item);
                                    // In the example, incoming 2 and 3 against old 1 and 2 leave
                                    // {1} to publish.
                                    if (publish && deleted.ContainsKey(item.Id)) deleted.Remove(item.Id);
                                }

                                if (publish)
                                {
                                    foreach (var key in deleted.Keys)
                                    {
                                        DALBELIXPublisher.instance.Publish(fieldType, key);
                                    }
                                }
                            }
                            else if (fieldTypeBase == (int) DynamicDataFieldModifiers.DeleteWithAnd)
                            {
                                // DeleteWithAnd is handed fieldsInfo, clansList and the key name
                                // "Id".
                                deleteListDataWithAnd<Clan>(fieldsInfo, ref clansList, "Id", fieldType, publish);
                            }
                            else if (fieldTypeBase == (int) DynamicDataFieldModifiers.DeleteWithOr)
                            {
                                deleteListDataWithOr<Clan>(fieldsInfo, ref clansList, "Id", fieldType, publish);
                            }
                            break;

                        // ClanAttack records are kept in clanAttacksList, keyed by Id.
                        case DALBELIXDataSources.ClanAttack:
                            if (fieldTypeBase < (int) DynamicDataFieldModifiers.Delete)
                            {
                                for (var j = 0; j < data.ClanAttackLength; j++)
                                {
                                    var entry = data.ClanAttack(j);
                                    if (!entry.HasValue) continue;
                                    var item = entry.GetValueOrDefault();
                                    // Id 0 entries are dropped.
                                    if (item.Id == 0) continue;
                                    // Linear search for the Id; a hit replaces the record, a miss
                                    // appends it.
                                    var index = clanAttacksList.FindIndex(x => x.Id == item.Id);
                                    if (index >= 0) clanAttacksList[index] = item;
                                    else clanAttacksList.Add(item);
                                    // The attack Id is published after each merge.
                                    if (publish) DALBELIXPublisher.instance.Publish(fieldType, item.Id);
                                }
                            }
                            else if (fieldTypeBase == (int) DynamicDataFieldModifiers.Delete)
                            {
                                // The set of prior Ids, built only when publishing.
                                var deleted = new Dictionary<int, bool>();
                                if (publish)
                                {
                                    foreach (var item in clanAttacksList)
                                    {
                                        deleted.Add(item.Id, true);
                                    }
                                }

                                // After this Clear, clanAttacksList mirrors the message.
                                clanAttacksList.Clear();
                                for (var j = 0; j < data.ClanAttackLength; j++)
                                {
                                    var entry = data.ClanAttack(j);
                                    if (!entry.HasValue) continue;
                                    var item = entry.GetValueOrDefault();
                                    if (item.Id == 0) continue;
                                    clanAttacksList.Add(item);
                                    // Each returning Id is taken out of the set, leaving only
                                    // attacks that disappeared.
                                    if (publish && deleted.ContainsKey(item.Id)) deleted.Remove(item.Id);
                                }

                                if (publish)
                                {
                                    foreach (var key in deleted.Keys)
                                    {
                                        DALBELIXPublisher.instance.Publish(fieldType, key);
                                    }
                                }
                            }
                            else if (fieldTypeBase == (int) DynamicDataFieldModifiers.DeleteWithAnd)
                            {
                                // The helper receives all collected field values, not only those
                                // for "Id".
                                deleteListDataWithAnd<ClanAttack>(fieldsInfo, ref clanAttacksList, "Id", fieldType, publish);
                            }
                            else if (fieldTypeBase == (int) DynamicDataFieldModifiers.DeleteWithOr)
                            {
                                deleteListDataWithOr<ClanAttack>(fieldsInfo, ref clanAttacksList, "Id", fieldType, publish);
                            }
                            break;

                        // ClanAttackArmy records are kept in clanAttackArmysList, keyed by Id.
                        case DALBELIXDataSources.ClanAttackArmy:
                            if (fieldTypeBase < (int) DynamicDataFieldModifiers.Delete)
                            {
                                for (var j = 0; j < data.ClanAttackArmyLength; j++)
                                {
                                    var entry = data.ClanAttackArmy(j);
                                    if (!entry.HasValue) continue;
                                    var item = entry.GetValueOrDefault();
                                    // A zero Id skips the record entirely.
                                    if (item.Id == 0) continue;
                                    // If the Id is found, that slot is overwritten; otherwise the
                                    // record is added at the end.
                                    var index = clanAttackArmysList.FindIndex(x => x.Id == item.Id);
                                    if (index >= 0) clanAttackArmysList[index] = item;
                                    else clanAttackArmysList.Add(item);
                                    // Notices are keyed by Id under the ClanAttackArmy source.
                                    if (publish) DALBELIXPublisher.instance.Publish(fieldType, item.Id);
                                }
                            }
                            else if (fieldTypeBase == (int) DynamicDataFieldModifiers.Delete)
                            {
                                // Delete mode replaces the list; this set collects the previous
                                // Ids first.
                                var deleted = new Dictionary<int, bool>();
                                if (publish)
                                {
                                    foreach (var item in clanAttackArmysList)
                                    {
                                        deleted.Add(item.Id, true);
                                    }
                                }

                                // Records not carried by the message are removed by this Clear.
                                clanAttackArmysList.Clear();
                                for (var j = 0; j < data.ClanAttackArmyLength; j++)
                                {
                                    var entry = data.ClanAttackArmy(j);
                                    if (!entry.HasValue) continue;
                                    var item = entry.GetValueOrDefault();
                                    if (item.Id == 0) continue;
                                    clanAttackArmysList.Add(item);
                                    // Old Ids 8 and 9 with an empty message: nothing is struck
                                    // off, so both 8 and 9 are published.
                                    if (publish && deleted.ContainsKey(item.Id)) deleted.Remove(item.Id);
                                }

                                if (publish)
                                {
                                    foreach (var key in deleted.Keys)
                                    {
                                        DALBELIXPublisher.instance.Publish(fieldType, key);
                                    }
                                }
                            }
                            else if (fieldTypeBase == (int) DynamicDataFieldModifiers.DeleteWithAnd)
                            {
                                // Conditional deletes go through the generic helper with "Id".
                                deleteListDataWithAnd<ClanAttackArmy>(fieldsInfo, ref clanAttackArmysList, "Id", fieldType, publish);
                            }
                            else if (fieldTypeBase == (int) DynamicDataFieldModifiers.DeleteWithOr)
                            {
                                deleteListDataWithOr<ClanAttackArmy>(fieldsInfo, ref clanAttackArmysList, "Id", fieldType, publish);
                            }
                            break;

                        // ClanCallResources records are kept in clanCallResourcesList, keyed by
                        // Id.
                        case DALBELIXDataSources.ClanCallResources:
                            if (fieldTypeBase < (int) DynamicDataFieldModifiers.Delete)
                            {
                                for (var j = 0; j < data.ClanCallResourcesLength; j++)
                                {
                                    var entry = data.ClanCallResources(j);
                                    if (!entry.HasValue) continue;
                                    var item = entry.GetValueOrDefault();
                                    // Zero Id records are ignored.
                                    if (item.Id == 0) continue;
                                    // One linear scan per incoming record to find its stored
                                    // position.
                                    var index = clanCallResourcesList.FindIndex(x => x.Id == item.Id);
                                    if (index >= 0) clanCallResourcesList[index] = item;
                                    else clanCallResourcesList.Add(item);
                                    // Published whether inserted or replaced.
                                    if (publish) DALBELIXPublisher.instance.Publish(fieldType, item.Id);
                                }
                            }
                            else if (fieldTypeBase == (int) DynamicDataFieldModifiers.Delete)
                            {
                                // Delete mode: remembers the old Ids when notices are wanted.
                                var deleted = new Dictionary<int, bool>();
                                if (publish)
                                {
                                    foreach (var item in clanCallResourcesList)
                                    {
                                        deleted.Add(item.Id, true);
                                    }
                                }

                                // The list afterwards holds only the message's records, in message
                                // order.
                                clanCallResourcesList.Clear();
                                for (var j = 0; j < data.ClanCallResourcesLength; j++)
                                {
                                    var entry = data.ClanCallResources(j);
                                    if (!entry.HasValue) continue;
                                    var item = entry.GetValueOrDefault();
                                    if (item.Id == 0) continue;
                                    clanCallResourcesList.Add(item);
                                    // Surviving Ids leave the set; the rest are announced below.
                                    if (publish && deleted.ContainsKey(item.Id)) deleted.Remove(item.Id);
                                }

                                if (publish)
                                {
                                    foreach (var key in deleted.Keys)
                                    {
                                        DALBELIXPublisher.instance.Publish(fieldType, key);
                                    }
                                }
                            }
                            else if (fieldTypeBase == (int) DynamicDataFieldModifiers.DeleteWithAnd)
                            {
                                // fieldsInfo and the list go to deleteListDataWithAnd.
                                deleteListDataWithAnd<ClanCallResources>(fieldsInfo, ref clanCallResourcesList, "Id", fieldType, publish);
                            }
                            else if (fieldTypeBase == (int) DynamicDataFieldModifiers.DeleteWithOr)
                            {
                                deleteListDataWithOr<ClanCallResources>(fieldsInfo, ref clanCallResourcesList, "Id", fieldType, publish);
                            }
                            break;

                        // ClanInvite records are kept in clanInvitesList, keyed by Id.
                        case DALBELIXDataSources.ClanInvite:
                            if (fieldTypeBase < (int) DynamicDataFieldModifiers.Delete)
                            {
                                for (var j = 0; j < data.ClanInviteLength; j++)
                                {
                                    var entry = data.ClanInvite(j);
                                    if (!entry.HasValue) continue;
                                    var item = entry.GetValueOrDefault();
                                    // Invites with Id 0 are skipped.
                                    if (item.Id == 0) continue;
                                    // An invite already held is replaced in place; a new one is
                                    // appended.
                                    var index = clanInvitesList.FindIndex(x => x.Id == item.Id);
                                    if (index >= 0) clanInvitesList[index] = item;
                                    else clanInvitesList.Add(item);
                                    // Each merged invite Id is published.
                                    if (publish) DALBELIXPublisher.instance.Publish(fieldType, item.Id);
                                }
                            }
                            else if (fieldTypeBase == (int) DynamicDataFieldModifiers.Delete)
                            {
                                // Collects prior invite Ids for Delete mode.
                                var deleted = new Dictionary<int, bool>();
                                if (publish)
                                {
                                    foreach (var item in clanInvitesList)
                                    {
                                        deleted.Add(item.Id, true);
                                    }
                                }

                                // All invites are cleared and then rebuilt from the message.
                                clanInvitesList.Clear();
                                for (var j = 0; j < data.ClanInviteLength; j++)
                                {
                                    var entry = data.ClanInvite(j);
                                    if (!entry.HasValue) continue;
                                    var item = entry.GetValueOrDefault();
                                    if (item.Id == 0) continue;
                                    clanInvitesList.Add(item);
                                    // With prior invites 70 and 71 and incoming 71, only 70 is
                                    // published as removed.
                                    if (publish && deleted.ContainsKey(item.Id)) deleted.Remove(item.Id);
                                }

                                if (publish)
                                {
                                    foreach (var key in deleted.Keys)
                                    {
                                        DALBELIXPublisher.instance.Publish(fieldType, key);
                                    }
                                }
                            }
                            else if (fieldTypeBase == (int) DynamicDataFieldModifiers.DeleteWithAnd)
                            {
                                // The helper decides from fieldsInfo which invites to remove.
                                deleteListDataWithAnd<ClanInvite>(fieldsInfo, ref clanInvitesList, "Id", fieldType, publish);
                            }
                            else if (fieldTypeBase == (int) DynamicDataFieldModifiers.DeleteWithOr)
                            {
                                deleteListDataWithOr<ClanInvite>(fieldsInfo, ref clanInvitesList, "Id", fieldType, publish);
                            }
                            break;

                        // ClanMember records are kept in clanMembersList, keyed by Id.
                        case DALBELIXDataSources.ClanMember:
                            if (fieldTypeBase < (int) DynamicDataFieldModifiers.Delete)
                            {
                                for (var j = 0; j < data.ClanMemberLength; j++)
                                {
                                    var entry = data.ClanMember(j);
                                    if (!entry.HasValue) continue;
                                    var item = entry.GetValueOrDefault();
                                    // A member record with Id 0 is not stored.
                                    if (item.Id == 0) continue;
                                    // Matched by Id; a hit keeps its index and takes the new
                                    // record.
                                    var index = clanMembersList.FindIndex(x => x.Id == item.Id);
                                    if (index >= 0) clanMembersList[index] = item;
                                    else clanMembersList.Add(item);
                                    // Published per merged member.
                                    if (publish) DALBELIXPublisher.instance.Publish(fieldType, item.Id);
                                }
                            }
                            else if (fieldTypeBase == (int) DynamicDataFieldModifiers.Delete)
                            {
                                // Delete mode: previous member Ids go here when publishing.
                                var deleted = new Dictionary<int, bool>();
                                if (publish)
                                {
                                    foreach (var item in clanMembersList)
                                    {
                                        deleted.Add(item.Id, true);
                                    }
                                }

                                // Only the message's members remain after the rebuild.
                                clanMembersList.Clear();
                                for (var j = 0; j < data.ClanMemberLength; j++)
                                {
                                    var entry = data.ClanMember(j);
                                    if (!entry.HasValue) continue;
                                    var item = entry.GetValueOrDefault();
                                    if (item.Id == 0) continue;
                                    clanMembersList.Add(item);
                                    // Members who are still present are removed from the set; the
                                    // rest are announced.
                                    if (publish && deleted.ContainsKey(item.Id)) deleted.Remove(item.Id);
                                }

                                if (publish)
                                {
                                    foreach (var key in deleted.Keys)
                                    {
                                        DALBELIXPublisher.instance.Publish(fieldType, key);
                                    }
                                }
                            }
                            else if (fieldTypeBase == (int) DynamicDataFieldModifiers.DeleteWithAnd)
                            {
                                // DeleteWithAnd handles the list with the gathered field values.
                                deleteListDataWithAnd<ClanMember>(fieldsInfo, ref clanMembersList, "Id", fieldType, publish);
                            }
                            else if (fieldTypeBase == (int) DynamicDataFieldModifiers.DeleteWithOr)
                            {
                                deleteListDataWithOr<ClanMember>(fieldsInfo, ref clanMembersList, "Id", fieldType, publish);
                            }
                            break;

                        // ClanNews records are kept in clanNewsList, keyed by Id.
                        case DALBELIXDataSources.ClanNews:
                            if (fieldTypeBase < (int) DynamicDataFieldModifiers.Delete)
                            {
                                for (var j = 0; j < data.ClanNewsLength; j++)
                                {
                                    var entry = data.ClanNews(j);
                                    if (!entry.HasValue) continue;
                                    var item = entry.GetValueOrDefault();
                                    // News entries with Id 0 are skipped.
                                    if (item.Id == 0) continue;
                                    // New news Ids go to the end of the list; known ones are
                                    // replaced where they are.
                                    var index = clanNewsList.FindIndex(x => x.Id == item.Id);
                                    if (index >= 0) clanNewsList[index] = item;
                                    else clanNewsList.Add(item);
                                    // Published by Id after each merge.
                                    if (publish) DALBELIXPublisher.instance.Publish(fieldType, item.Id);
                                }
                            }
                            else if (fieldTypeBase == (int) DynamicDataFieldModifiers.Delete)
                            {
                                // Previous Ids for the Delete rebuild, gathered only when
                                // publishing.
                                var deleted = new Dictionary<int, bool>();
                                if (publish)
                                {
                                    foreach (var item in clanNewsList)
                                    {
                                        deleted.Add(item.Id, true);
                                    }
                                }

                                // The list is cleared and refilled with the message's news, in
                                // order.
                                clanNewsList.Clear();
                                for (var j = 0; j < data.ClanNewsLength; j++)
                                {
                                    var entry = data.ClanNews(j);
                                    if (!entry.HasValue) continue;
                                    var item = entry.GetValueOrDefault();
                                    if (item.Id == 0) continue;
                                    clanNewsList.Add(item);
                                    // Returning news Ids are not published as removed.
                                    if (publish && deleted.ContainsKey(item.Id)) deleted.Remove(item.Id);
                                }

                                if (publish)
                                {
                                    foreach (var key in deleted.Keys)
                                    {
                                        DALBELIXPublisher.instance.Publish(fieldType, key);
                                    }
                                }
                            }
                            else if (fieldTypeBase == (int) DynamicDataFieldModifiers.DeleteWithAnd)
                            {
                                // Conditional removal through the generic list helper.
                                deleteListDataWithAnd<ClanNews>(fieldsInfo, ref clanNewsList, "Id", fieldType, publish);
                            }
                            else if (fieldTypeBase == (int) DynamicDataFieldModifiers.DeleteWithOr)
                            {
                                deleteListDataWithOr<ClanNews>(fieldsInfo, ref clanNewsList, "Id", fieldType, publish);
                            }
                            break;

                        // ClanPrizeUserPrizes records are kept in clanPrizeUserPrizesList, keyed
                        // by Id.
                        case DALBELIXDataSources.ClanPrizeUserPrizes:
                            if (fieldTypeBase < (int) DynamicDataFieldModifiers.Delete)
                            {
                                for (var j = 0; j < data.ClanPrizeUserPrizesLength; j++)
                                {
                                    var entry = data.ClanPrizeUserPrizes(j);
                                    if (!entry.HasValue) continue;
                                    var item = entry.GetValueOrDefault();
                                    // Id 0 means no record.
                                    if (item.Id == 0) continue;
                                    // Linear lookup by Id, then replace or append.
                                    var index = clanPrizeUserPrizesList.FindIndex(x => x.Id == item.Id);
                                    if (index >= 0) clanPrizeUserPrizesList[index] = item;
                                    else clanPrizeUserPrizesList.Add(item);
                                    // Each incoming Id produces one notice.
                                    if (publish) DALBELIXPublisher.instance.Publish(fieldType, item.Id);
                                }
                            }
                            else if (fieldTypeBase == (int) DynamicDataFieldModifiers.Delete)
                            {
                                // Delete mode: this set is filled with the old Ids when notices
                                // are sent.
                                var deleted = new Dictionary<int, bool>();
                                if (publish)
                                {
                                    foreach (var item in clanPrizeUserPrizesList)
                                    {
                                        deleted.Add(item.Id, true);
                                    }
                                }

                                // Everything not in the message is dropped here.
                                clanPrizeUserPrizesList.Clear();
                                for (var j = 0; j < data.ClanPrizeUserPrizesLength; j++)
                                {
                                    var entry = data.ClanPrizeUserPrizes(j);
                                    if (!entry.HasValue) continue;
                                    var item = entry.GetValueOrDefault();
                                    if (item.Id == 0) continue;
                                    clanPrizeUserPrizesList.Add(item);
                                    // Old Ids 1, 2, 3 and incoming 1, 2, 3 leave the set empty, so
                                    // nothing is published.
                                    if (publish && deleted.ContainsKey(item.Id)) deleted.Remove(item.Id);
                                }

                                if (publish)
                                {
                                    foreach (var key in deleted.Keys)
                                    {
                                        DALBELIXPublisher.instance.Publish(fieldType, key);
                                    }
                                }
                            }
                            else if (fieldTypeBase == (int) DynamicDataFieldModifiers.DeleteWithAnd)
                            {
                                // The helper receives the list by reference along with fieldsInfo.
                                deleteListDataWithAnd<ClanPrizeUserPrizes>(fieldsInfo, ref clanPrizeUserPrizesList, "Id", fieldType, publish);
                            }
                            else if (fieldTypeBase == (int) DynamicDataFieldModifiers.DeleteWithOr)
                            {
                                deleteListDataWithOr<ClanPrizeUserPrizes>(fieldsInfo, ref clanPrizeUserPrizesList, "Id", fieldType, publish);
                            }
                            break;

                        // ClanRelationship records are kept in clanRelationshipsList, keyed by Id.
                        case DALBELIXDataSources.ClanRelationship:
                            if (fieldTypeBase < (int) DynamicDataFieldModifiers.Delete)
                            {
                                for (var j = 0; j < data.ClanRelationshipLength; j++)
                                {
                                    var entry = data.ClanRelationship(j);
                                    if (!entry.HasValue) continue;
                                    var item = entry.GetValueOrDefault();
                                    // A record with Id 0 is skipped.
                                    if (item.Id == 0) continue;
                                    // Found records are replaced in place; new ones are appended
                                    // after the stored ones.
                                    var index = clanRelationshipsList.FindIndex(x => x.Id == item.Id);
                                    if (index >= 0) clanRelationshipsList[index] = item;
                                    else clanRelationshipsList.Add(item);
                                    // Published per incoming record.
                                    if (publish) DALBELIXPublisher.instance.Publish(fieldType, item.Id);
                                }
                            }
                            else if (fieldTypeBase == (int) DynamicDataFieldModifiers.Delete)
                            {
                                // Delete mode: the prior Ids, collected when publish is true.
                                var deleted = new Dictionary<int, bool>();
                                if (publish)
                                {
                                    foreach (var item in clanRelationshipsList)
                                    {
                                        deleted.Add(item.Id, true);
                                    }
                                }

                                // The list is emptied before the message's records are added.
                                clanRelationshipsList.Clear();
                                for (var j = 0; j < data.ClanRelationshipLength; j++)
                                {
                                    var entry = data.ClanRelationship(j);
                                    if (!entry.HasValue) continue;
                                    var item = entry.GetValueOrDefault();
                                    if (item.Id == 0) continue;
                                    clanRelationshipsList.Add(item);
                                    // Only relationships that did not come back remain in the set.
                                    if (publish && deleted.ContainsKey(item.Id)) deleted.Remove(item.Id);
                                }

                                if (publish)
                                {
                                    foreach (var key in deleted.Keys)
                                    {
                                        DALBELIXPublisher.instance.Publish(fieldType, key);
                                    }
                                }
                            }
                            else if (fieldTypeBase == (int) DynamicDataFieldModifiers.DeleteWithAnd)
                            {
                                // DeleteWithAnd is given fieldsInfo and "Id".
                                deleteListDataWithAnd<ClanRelationship>(fieldsInfo, ref clanRelationshipsList, "Id", fieldType, publish);
                            }
                            else if (fieldTypeBase == (int) DynamicDataFieldModifiers.DeleteWithOr)
                            {
                                deleteListDataWithOr<ClanRelationship>(fieldsInfo, ref clanRelationshipsList, "Id", fieldType, publish);
                            }
                            break;

                        // ClanRelationshipInvite records are kept in clanRelationshipInvitesList,
                        // keyed by Id.
                        case DALBELIXDataSources.ClanRelationshipInvite:
                            if (fieldTypeBase < (int) DynamicDataFieldModifiers.Delete)
                            {
                                for (var j = 0; j < data.ClanRelationshipInviteLength; j++)
                                {
                                    var entry = data.ClanRelationshipInvite(j);
                                    if (!entry.HasValue) continue;
                                    var item = entry.GetValueOrDefault();
                                    // Zero Ids are skipped.
                                    if (item.Id == 0) continue;
                                    // Linear search by Id for each incoming invite.
                                    var index = clanRelationshipInvitesList.FindIndex(x => x.Id == item.Id);
                                    if (index >= 0) clanRelationshipInvitesList[index] = item;
                                    else clanRelationshipInvitesList.Add(item);
                                    // The invite Id is published after merging.
                                    if (publish) DALBELIXPublisher.instance.Publish(fieldType, item.Id);
                                }
                            }
                            else if (fieldTypeBase == (int) DynamicDataFieldModifiers.Delete)
                            {
                                // Prior Ids for Delete mode.
                                var deleted = new Dictionary<int, bool>();
                                if (publish)
                                {
                                    foreach (var item in clanRelationshipInvitesList)
                                    {
                                        deleted.Add(item.Id, true);
                                    }
                                }

                                // The list holds only the incoming invites after this.
                                clanRelationshipInvitesList.Clear();
                                for (var j = 0; j < data.ClanRelationshipInviteLength; j++)
                                {
                                    var entry = data.ClanRelationshipInvite(j);
                                    if (!entry.HasValue) continue;
                                    var item = entry.GetValueOrDefault();
                                    if (item.Id == 0) continue;
                                    clanRelationshipInvitesList.Add(item);
                                    // Invites present before and now are not announced.
                                    if (publish && deleted.ContainsKey(item.Id)) deleted.Remove(item.Id);
                                }

                                if (publish)
                                {
                                    foreach (var key in deleted.Keys)
                                    {
                                        DALBELIXPublisher.instance.Publish(fieldType, key);
                                    }
                                }
                            }
                            else if (fieldTypeBase == (int) DynamicDataFieldModifiers.DeleteWithAnd)
                            {
                                // Conditional removal goes to the generic helper.
                                deleteListDataWithAnd<ClanRelationshipInvite>(fieldsInfo, ref clanRelationshipInvitesList, "Id", fieldType, publish);
                            }
                            else if (fieldTypeBase == (int) DynamicDataFieldModifiers.DeleteWithOr)
                            {
                                deleteListDataWithOr<ClanRelationshipInvite>(fieldsInfo, ref clanRelationshipInvitesList, "Id", fieldType, publish);
                            }
                            break;

                        // HeroUser records are kept in heroUsersList, keyed by Id.
                        case DALBELIXDataSources.HeroUser:
                            if (fieldTypeBase < (int) DynamicDataFieldModifiers.Delete)
                            {
                                for (var j = 0; j < data.HeroUserLength; j++)
                                {
                                    var entry = data.HeroUser(j);
                                    if (!entry.HasValue) continue;
                                    var item = entry.GetValueOrDefault();
                                    // Id 0 records are ignored.
                                    if (item.Id == 0) continue;
                                    // An existing hero at index i is overwritten; otherwise the
                                    // record is appended.
                                    var index = heroUsersList.FindIndex(x => x.Id == item.Id);
                                    if (index >= 0) heroUsersList[index] = item;
                                    else heroUsersList.Add(item);
                                    // Published per hero Id merged.
                                    if (publish) DALBELIXPublisher.instance.Publish(fieldType, item.Id);
                                }
                            }
                            else if (fieldTypeBase == (int) DynamicDataFieldModifiers.Delete)
                            {
                                // Delete mode: the old hero Ids, gathered only when publishing.
                                var deleted = new Dictionary<int, bool>();
                                if (publish)
                                {
                                    foreach (var item in heroUsersList)
                                    {
                                        deleted.Add(item.Id, true);
                                    }
                                }

                                // Heroes not in the message are removed by this Clear.
                                heroUsersList.Clear();
                                for (var j = 0; j < data.HeroUserLength; j++)
                                {
                                    var entry = data.HeroUser(j);
                                    if (!entry.HasValue) continue;
                                    var item = entry.GetValueOrDefault();
                                    if (item.Id == 0) continue;
                                    heroUsersList.Add(item);
                                    // Heroes 4 and 5 held, message carries 5: the list becomes [5]
                                    // and 4 is published.
                                    if (publish && deleted.ContainsKey(item.Id)) deleted.Remove(item.Id);
                                }

                                if (publish)
                                {
                                    foreach (var key in deleted.Keys)
                                    {
                                        DALBELIXPublisher.instance.Publish(fieldType, key);
                                    }
                                }
                            }
                            else if (fieldTypeBase == (int) DynamicDataFieldModifiers.DeleteWithAnd)
                            {
                                // DeleteWithAnd handles the hero list with the collected field
                                // values.
                                deleteListDataWithAnd<HeroUser>(fieldsInfo, ref heroUsersList, "Id", fieldType, publish);
                            }
                            else if (fieldTypeBase == (int) DynamicDataFieldModifiers.DeleteWithOr)
                            {
                                deleteListDataWithOr<HeroUser>(fieldsInfo, ref heroUsersList, "Id", fieldType, publish);
                            }
                            break;

                        // HeroUserAttackMonsters records are kept in heroUserAttackMonstersList,
                        // keyed by Id.
                        case DALBELIXDataSources.HeroUserAttackMonsters:
                            if (fieldTypeBase < (int) DynamicDataFieldModifiers.Delete)
                            {
                                for (var j = 0; j < data.HeroUserAttackMonstersLength; j++)
                                {
                                    var entry = data.HeroUserAttackMonsters(j);
                                    if (!entry.HasValue) continue;
                                    var item = entry.GetValueOrDefault();
                                    // A zero Id skips the record.
                                    if (item.Id == 0) continue;
                                    // Replace by Id when found, append when not.
                                    var index = heroUserAttackMonstersList.FindIndex(x => x.Id == item.Id);
                                    if (index >= 0) heroUserAttackMonstersList[index] = item;
                                    else heroUserAttackMonstersList.Add(item);
                                    // Each merged record is announced by Id.
                                    if (publish) DALBELIXPublisher.instance.Publish(fieldType, item.Id);
                                }
                            }
                            else if (fieldTypeBase == (int) DynamicDataFieldModifiers.Delete)
                            {
                                // Prior Ids for the Delete rebuild.
                                var deleted = new Dictionary<int, bool>();
                                if (publish)
                                {
                                    foreach (var item in heroUserAttackMonstersList)
                                    {
                                        deleted.Add(item.Id, true);
                                    }
                                }

                                // Cleared, then refilled from the message.
                                heroUserAttackMonstersList.Clear();
                                for (var j = 0; j < data.HeroUserAttackMonstersLength; j++)
                                {
                                    var entry = data.HeroUserAttackMonsters(j);
                                    if (!entry.HasValue) continue;
                                    var item = entry.GetValueOrDefault();
                                    if (item.Id == 0) continue;
                                    heroUserAttackMonstersList.Add(item);
                                    // Returning Ids are removed from the set before the removal
                                    // notices go out.
                                    if (publish && deleted.ContainsKey(item.Id)) deleted.Remove(item.Id);
                                }

                                if (publish)
                                {
                                    foreach (var key in deleted.Keys)
                                    {
                                        DALBELIXPublisher.instance.Publish(fieldType, key);
                                    }
                                }
                            }
                            else if (fieldTypeBase == (int) DynamicDataFieldModifiers.DeleteWithAnd)
                            {
                                // The generic helper gets fieldsInfo and the list by reference.
                                deleteListDataWithAnd<HeroUserAttackMonsters>(fieldsInfo, ref heroUserAttackMonstersList, "Id", fieldType, publish);
                            }
                            else if (fieldTypeBase == (int) DynamicDataFieldModifiers.DeleteWithOr)
                            {
                                deleteListDataWithOr<HeroUserAttackMonsters>(fieldsInfo, ref heroUserAttackMonstersList, "Id", fieldType, publish);
                            }
                            break;

                        // HeroUserCraftQueue records are kept in heroUserCraftQueuesList, keyed by
                        // Id.
                        case DALBELIXDataSources.HeroUserCraftQueue:
                            if (fieldTypeBase < (int) DynamicDataFieldModifiers.Delete)
                            {
                                for (var j = 0; j < data.HeroUserCraftQueueLength; j++)
                                {
                                    var entry = data.HeroUserCraftQueue(j);
                                    if (!entry.HasValue) continue;
                                    var item = entry.GetValueOrDefault();
                                    // Records with Id 0 are not stored.
                                    if (item.Id == 0) continue;
                                    // Linear lookup; a queue entry already held keeps its position
                                    // when replaced.
                                    var index = heroUserCraftQueuesList.FindIndex(x => x.Id == item.Id);
                                    if (index >= 0) heroUserCraftQueuesList[index] = item;
                                    else heroUserCraftQueuesList.Add(item);
                                    // Published after each merge.
                                    if (publish) DALBELIXPublisher.instance.Publish(fieldType, item.Id);
                                }
                            }
                            else if (fieldTypeBase == (int) DynamicDataFieldModifiers.Delete)
                            {
                                // Delete mode: previous queue Ids, collected when publishing.
                                var deleted = new Dictionary<int, bool>();
                                if (publish)
                                {
                                    foreach (var item in heroUserCraftQueuesList)
                                    {
                                        deleted.Add(item.Id, true);
                                    }
                                }

                                // After this Clear only the message's queue entries remain.
                                heroUserCraftQueuesList.Clear();
                                for (var j = 0; j < data.HeroUserCraftQueueLength; j++)
                                {
                                    var entry = data.HeroUserCraftQueue(j);
                                    if (!entry.HasValue) continue;
                                    var item = entry.GetValueOrDefault();
                                    if (item.Id == 0) continue;
                                    heroUserCraftQueuesList.Add(item);
                                    // A queue entry not resent stays in the set and is announced
                                    // below.
                                    if (publish && deleted.ContainsKey(item.Id)) deleted.Remove(item.Id);
                                }

                                if (publish)
                                {
                                    foreach (var key in deleted.Keys)
                                    {
                                        DALBELIXPublisher.instance.Publish(fieldType, key);
                                    }
                                }
                            }
                            else if (fieldTypeBase == (int) DynamicDataFieldModifiers.DeleteWithAnd)
                            {
                                // Conditional deletes pass fieldsInfo and "Id" to the helper.
                                deleteListDataWithAnd<HeroUserCraftQueue>(fieldsInfo, ref heroUserCraftQueuesList, "Id", fieldType, publish);
                            }
                            else if (fieldTypeBase == (int) DynamicDataFieldModifiers.DeleteWithOr)
                            {
                                deleteListDataWithOr<HeroUserCraftQueue>(fieldsInfo, ref heroUserCraftQueuesList, "Id", fieldType, publish);
                            }
                            break;

                        // HeroUserItemRunes records are kept in heroUserItemRunesList, keyed by
                        // Id.
                        case DALBELIXDataSources.HeroUserItemRunes:
                            if (fieldTypeBase < (int) DynamicDataFieldModifiers.Delete)
                            {
                                for (var j = 0; j < data.HeroUserItemRunesLength; j++)
                                {
                                    var entry = data.HeroUserItemRunes(j);
                                    if (!entry.HasValue) continue;
                                    var item = entry.GetValueOrDefault();
                                    // An Id of 0 is skipped.
                                    if (item.Id == 0) continue;
                                    // With Ids 50, 60 stored and 60 incoming, index 1 is replaced;
                                    // an incoming 70 would be appended.
                                    var index = heroUserItemRunesList.FindIndex(x => x.Id == item.Id);
                                    if (index >= 0) heroUserItemRunesList[index] = item;
                                    else heroUserItemRunesList.Add(item);
                                    // Published per incoming record.
                                    if (publish) DALBELIXPublisher.instance.Publish(fieldType, item.Id);
                                }
                            }
                            else if (fieldTypeBase == (int) DynamicDataFieldModifiers.Delete)
                            {
                                // Delete mode: the old Ids are captured for removal notices.
                                var deleted = new Dictionary<int, bool>();
                                if (publish)
                                {
                                    foreach (var item in heroUserItemRunesList)
                                    {
                                        deleted.Add(item.Id, true);
                                    }
                                }

                                // The list is emptied and rebuilt from the message.
                                heroUserItemRunesList.Clear();
                                for (var j = 0; j < data.HeroUserItemRunesLength; j++)
                                {
                                    var entry = data.HeroUserItemRunes(j);
                                    if (!entry.HasValue) continue;
                                    var item = entry.GetValueOrDefault();
                                    if (item.Id == 0) continue;
                                    heroUserItemRunesList.Add(item);
                                    // Ids that return are struck from the notice set.
                                    if (publish && deleted.ContainsKey(item.Id)) deleted.Remove(item.Id);
                                }

                                if (publish)
                                {
                                    foreach (var key in deleted.Keys)
                                    {
                                        DALBELIXPublisher.instance.Publish(fieldType, key);
                                    }
                                }
                            }
                            else if (fieldTypeBase == (int) DynamicDataFieldModifiers.DeleteWithAnd)
                            {
                                // DeleteWithAnd handles the list using the gathered field values.
                                deleteListDataWithAnd<HeroUserItemRunes>(fieldsInfo, ref heroUserItemRunesList, "Id", fieldType, publish);
                            }
                            else if (fieldTypeBase == (int) DynamicDataFieldModifiers.DeleteWithOr)
                            {
                                deleteListDataWithOr<HeroUserItemRunes>(fieldsInfo, ref heroUserItemRunesList, "Id", fieldType, publish);
                            }
                            break;

                        // HeroUserItems records are kept in heroUserItemsList, keyed by Id.
                        case DALBELIXDataSources.HeroUserItems:
                            if (fieldTypeBase < (int) DynamicDataFieldModifiers.Delete)
                            {
                                for (var j = 0; j < data.HeroUserItemsLength; j++)
                                {
                                    var entry = data.HeroUserItems(j);
                                    if (!entry.HasValue) continue;
                                    var item = entry.GetValueOrDefault();
                                    // Id 0 records are dropped.
                                    if (item.Id == 0) continue;
                                    // Each incoming item is looked up linearly by Id.
                                    var index = heroUserItemsList.FindIndex(x => x.Id == item.Id);
                                    if (index >= 0) heroUserItemsList[index] = item;
                                    else heroUserItemsList.Add(item);
                                    // A notice per merged item.
                                    if (publish) DALBELIXPublisher.instance.Publish(fieldType, item.Id);
                                }
                            }
                            else if (fieldTypeBase == (int) DynamicDataFieldModifiers.Delete)
                            {
                                // Delete mode: previous item Ids, when publishing.
                                var deleted = new Dictionary<int, bool>();
                                if (publish)
                                {
                                    foreach (var item in heroUserItemsList)
                                    {
                                        deleted.Add(item.Id, true);
                                    }
                                }

                                // Items not in the message are gone after this.
                                heroUserItemsList.Clear();
                                for (var j = 0; j < data.HeroUserItemsLength; j++)
                                {
                                    var entry = data.HeroUserItems(j);
                                    if (!entry.HasValue) continue;
                                    var item = entry.GetValueOrDefault();
                                    if (item.Id == 0) continue;
                                    heroUserItemsList.Add(item);
                                    // Items held before and now are not published as removed.
                                    if (publish && deleted.ContainsKey(item.Id)) deleted.Remove(item.Id);
                                }

                                if (publish)
                                {
                                    foreach (var key in deleted.Keys)
                                    {
                                        DALBELIXPublisher.instance.Publish(fieldType, key);
                                    }
                                }
                            }
                            else if (fieldTypeBase == (int) DynamicDataFieldModifiers.DeleteWithAnd)
                            {
                                // The generic helper applies the conditional delete to this list.
                                deleteListDataWithAnd<HeroUserItems>(fieldsInfo, ref heroUserItemsList, "Id", fieldType, publish);
                            }
                            else if (fieldTypeBase == (int) DynamicDataFieldModifiers.DeleteWithOr)
                            {
                                deleteListDataWithOr<HeroUserItems>(fieldsInfo, ref heroUserItemsList, "Id", fieldType, publish);
                            }
                            break;

                        // HeroUserMaterials records are kept in heroUserMaterialsList, keyed by
                        // Id.
                        case DALBELIXDataSources.HeroUserMaterials:
                            if (fieldTypeBase < (int) DynamicDataFieldModifiers.Delete)
                            {
                                for (var j = 0; j < data.HeroUserMaterialsLength; j++)
                                {
                                    var entry = data.HeroUserMaterials(j);
                                    if (!entry.HasValue) continue;
                                    var item = entry.GetValueOrDefault();
                                    // A material record with Id 0 is ignored.
                                    if (item.Id == 0) continue;
                                    // A stored Id is overwritten in place; a new one is appended.
                                    var index = heroUserMaterialsList.FindIndex(x => x.Id == item.Id);
                                    if (index >= 0) heroUserMaterialsList[index] = item;
                                    else heroUserMaterialsList.Add(item);
                                    // Published per incoming Id.
                                    if (publish) DALBELIXPublisher.instance.Publish(fieldType, item.Id);
                                }
                            }
                            else if (fieldTypeBase == (int) DynamicDataFieldModifiers.Delete)
                            {
                                // The old Ids are kept here for Delete mode notices.
                                var deleted = new Dictionary<int, bool>();
                                if (publish)
                                {
                                    foreach (var item in heroUserMaterialsList)
                                    {
                                        deleted.Add(item.Id, true);
                                    }
                                }

                                // The list is cleared and refilled with the message's records.
                                heroUserMaterialsList.Clear();
                                for (var j = 0; j < data.HeroUserMaterialsLength; j++)
                                {
                                    var entry = data.HeroUserMaterials(j);
                                    if (!entry.HasValue) continue;
                                    var item = entry.GetValueOrDefault();
                                    if (item.Id == 0) continue;
                                    heroUserMaterialsList.Add(item);
                                    // Only vanished material Ids remain in the set.
                                    if (publish && deleted.ContainsKey(item.Id)) deleted.Remove(item.Id);
                                }

                                if (publish)
                                {
                                    foreach (var key in deleted.Keys)
                                    {
                                        DALBELIXPublisher.instance.Publish(fieldType, key);
                                    }
                                }
                            }
                            else if (fieldTypeBase == (int) DynamicDataFieldModifiers.DeleteWithAnd)
                            {
                                // fieldsInfo and "Id" go to the And helper.
                                deleteListDataWithAnd<HeroUserMaterials>(fieldsInfo, ref heroUserMaterialsList, "Id", fieldType, publish);
                            }
                            else if (fieldTypeBase == (int) DynamicDataFieldModifiers.DeleteWithOr)
                            {
                                deleteListDataWithOr<HeroUserMaterials>(fieldsInfo, ref heroUserMaterialsList, "Id", fieldType, publish);
                            }
                            break;

                        // HeroUserSlots records are kept in heroUserSlotsList, keyed by Id.
                        case DALBELIXDataSources.HeroUserSlots:
                            if (fieldTypeBase < (int) DynamicDataFieldModifiers.Delete)
                            {
                                for (var j = 0; j < data.HeroUserSlotsLength; j++)
                                {
                                    var entry = data.HeroUserSlots(j);
                                    if (!entry.HasValue) continue;
                                    var item = entry.GetValueOrDefault();
                                    // A zero-Id slot record is skipped.
                                    if (item.Id == 0) continue;
                                    // Lookup by Id, then replace or append.
                                    var index = heroUserSlotsList.FindIndex(x => x.Id == item.Id);
                                    if (index >= 0) heroUserSlotsList[index] = item;
                                    else heroUserSlotsList.Add(item);
                                    // Each merged slot is published by Id.
                                    if (publish) DALBELIXPublisher.instance.Publish(fieldType, item.Id);
                                }
                            }
                            else if (fieldTypeBase == (int) DynamicDataFieldModifiers.Delete)
                            {
                                // Prior slot Ids for the Delete rebuild.
                                var deleted = new Dictionary<int, bool>();
                                if (publish)
                                {
                                    foreach (var item in heroUserSlotsList)
                                    {
                                        deleted.Add(item.Id, true);
                                    }
                                }

                                // After this, heroUserSlotsList contains only the message's slots.
                                heroUserSlotsList.Clear();
                                for (var j = 0; j < data.HeroUserSlotsLength; j++)
                                {
                                    var entry = data.HeroUserSlots(j);
                                    if (!entry.HasValue) continue;
                                    var item = entry.GetValueOrDefault();
                                    if (item.Id == 0) continue;
                                    heroUserSlotsList.Add(item);
                                    // Slots 1, 2, 3 before and 1, 3 incoming: Id 2 is the only one
                                    // published.
                                    if (publish && deleted.ContainsKey(item.Id)) deleted.Remove(item.Id);
                                }

                                if (publish)
                                {
                                    foreach (var key in deleted.Keys)
                                    {
                                        DALBELIXPublisher.instance.Publish(fieldType, key);
                                    }
                                }
                            }
                            else if (fieldTypeBase == (int) DynamicDataFieldModifiers.DeleteWithAnd)
                            {
                                // The conditional delete is done by the generic helper.
                                deleteListDataWithAnd<HeroUserSlots>(fieldsInfo, ref heroUserSlotsList, "Id", fieldType, publish);
                            }
                            else if (fieldTypeBase == (int) DynamicDataFieldModifiers.DeleteWithOr)
                            {
                                deleteListDataWithOr<HeroUserSlots>(fieldsInfo, ref heroUserSlotsList, "Id", fieldType, publish);
                            }
                            break;

                        // HeroUserTalent records are kept in heroUserTalentsList, keyed by Id.
                        case DALBELIXDataSources.HeroUserTalent:
                            if (fieldTypeBase < (int) DynamicDataFieldModifiers.Delete)
                            {
                                for (var j = 0; j < data.HeroUserTalentLength; j++)
                                {
                                    var entry = data.HeroUserTalent(j);
                                    if (!entry.HasValue) continue;
                                    var item = entry.GetValueOrDefault();
                                    // Talents with Id 0 are not stored.
                                    if (item.Id == 0) continue;
                                    // The lookup is linear over all talents held.
                                    var index = heroUserTalentsList.FindIndex(x => x.Id == item.Id);
                                    if (index >= 0) heroUserTalentsList[index] = item;
                                    else heroUserTalentsList.Add(item);
                                    // Published after each merge.
                                    if (publish) DALBELIXPublisher.instance.Publish(fieldType, item.Id);
                                }
                            }
                            else if (fieldTypeBase == (int) DynamicDataFieldModifiers.Delete)
                            {
                                // Delete mode: old talent Ids gathered when publishing.
                                var deleted = new Dictionary<int, bool>();
                                if (publish)
                                {
                                    foreach (var item in heroUserTalentsList)
                                    {
                                        deleted.Add(item.Id, true);
                                    }
                                }

                                // All talents are cleared before the message's talents are added
                                // back.
                                heroUserTalentsList.Clear();
                                for (var j = 0; j < data.HeroUserTalentLength; j++)
                                {
                                    var entry = data.HeroUserTalent(j);
                                    if (!entry.HasValue) continue;
                                    var item = entry.GetValueOrDefault();
                                    if (item.Id == 0) continue;
                                    heroUserTalentsList.Add(item);
                                    // Talents that return are not announced.
                                    if (publish && deleted.ContainsKey(item.Id)) deleted.Remove(item.Id);
                                }

                                if (publish)
                                {
                                    foreach (var key in deleted.Keys)
                                    {
                                        DALBELIXPublisher.instance.Publish(fieldType, key);
                                    }
                                }
                            }
                            else if (fieldTypeBase == (int) DynamicDataFieldModifiers.DeleteWithAnd)
                            {
                                // The helper receives the talent list and the collected field
                                // values.
                                deleteListDataWithAnd<HeroUserTalent>(fieldsInfo, ref heroUserTalentsList, "Id", fieldType, publish);
                            }
                            else if (fieldTypeBase == (int) DynamicDataFieldModifiers.DeleteWithOr)
                            {
                                deleteListDataWithOr<HeroUserTalent>(fieldsInfo, ref heroUserTalentsList, "Id", fieldType, publish);
                            }
                            break;

                        // HospitalTroop records are kept in hospitalTroopsList, keyed by Id.
                        case DALBELIXDataSources.HospitalTroop:
                            if (fieldTypeBase < (int) DynamicDataFieldModifiers.Delete)
                            {
                                for (var j = 0; j < data.HospitalTroopLength; j++)
                                {
                                    var entry = data.HospitalTroop(j);
                                    if (!entry.HasValue) continue;
                                    var item = entry.GetValueOrDefault();
                                    // Zero Ids are skipped.
                                    if (item.Id == 0) continue;
                                    // A known Id is replaced in place; an unknown one is appended.
                                    var index = hospitalTroopsList.FindIndex(x => x.Id == item.Id);
                                    if (index >= 0) hospitalTroopsList[index] = item;
                                    else hospitalTroopsList.Add(item);
                                    // Published per incoming record.
                                    if (publish) DALBELIXPublisher.instance.Publish(fieldType, item.Id);
                                }
                            }
                            else if (fieldTypeBase == (int) DynamicDataFieldModifiers.Delete)
                            {
                                // Old Ids for Delete mode, gathered only when notices are sent.
                                var deleted = new Dictionary<int, bool>();
                                if (publish)
                                {
                                    foreach (var item in hospitalTroopsList)
                                    {
                                        deleted.Add(item.Id, true);
                                    }
                                }

                                // The list is rebuilt from the message after this Clear.
                                hospitalTroopsList.Clear();
                                for (var j = 0; j < data.HospitalTroopLength; j++)
                                {
                                    var entry = data.HospitalTroop(j);
                                    if (!entry.HasValue) continue;
                                    var item = entry.GetValueOrDefault();
                                    if (item.Id == 0) continue;
                                    hospitalTroopsList.Add(item);
                                    // Remaining entries in the set are the records that
                                    // disappeared.
                                    if (publish && deleted.ContainsKey(item.Id)) deleted.Remove(item.Id);
                                }

                                if (publish)
                                {
                                    foreach (var key in deleted.Keys)
                                    {
                                        DALBELIXPublisher.instance.Publish(fieldType, key);
                                    }
                                }
                            }
                            else if (fieldTypeBase == (int) DynamicDataFieldModifiers.DeleteWithAnd)
                            {
                                // DeleteWithAnd gets the list by reference and "Id".
                                deleteListDataWithAnd<HospitalTroop>(fieldsInfo, ref hospitalTroopsList, "Id", fieldType, publish);
                            }
                            else if (fieldTypeBase == (int) DynamicDataFieldModifiers.DeleteWithOr)
                            {
                                deleteListDataWithOr<HospitalTroop>(fieldsInfo, ref hospitalTroopsList, "Id", fieldType, publish);
                            }
                            break;

                        // Mail records are kept in mailsList, keyed by Id. MailLast records use a
                        // separate list further down.
                        case DALBELIXDataSources.Mail:
                            if (fieldTypeBase < (int) DynamicDataFieldModifiers.Delete)
                            {
                                for (var j = 0; j < data.MailLength; j++)
                                {
                                    var entry = data.Mail(j);
                                    if (!entry.HasValue) continue;
                                    var item = entry.GetValueOrDefault();
                                    // Mail with Id 0 is skipped.
                                    if (item.Id == 0) continue;
                                    // Each incoming mail costs one linear scan of mailsList.
                                    var index = mailsList.FindIndex(x => x.Id == item.Id);
                                    if (index >= 0) mailsList[index] = item;
                                    else mailsList.Add(item);
                                    // The mail Id is the notice key.
                                    if (publish) DALBELIXPublisher.instance.Publish(fieldType, item.Id);
                                }
                            }
                            else if (fieldTypeBase == (int) DynamicDataFieldModifiers.Delete)
                            {
                                // Delete mode: the previous mail Ids, when publishing.
                                var deleted = new Dictionary<int, bool>();
                                if (publish)
                                {
                                    foreach (var item in mailsList)
                                    {
                                        deleted.Add(item.Id, true);
                                    }
                                }

                                // Mail not carried by the message is removed here.
                                mailsList.Clear();
                                for (var j = 0; j < data.MailLength; j++)
                                {
                                    var entry = data.Mail(j);
                                    if (!entry.HasValue) continue;
                                    var item = entry.GetValueOrDefault();
                                    if (item.Id == 0) continue;
                                    mailsList.Add(item);
                                    // Mails 100 to 102 held and 101 incoming: 100 and 102 remain
                                    // to be published.
                                    if (publish && deleted.ContainsKey(item.Id)) deleted.Remove(item.Id);
                                }

                                if (publish)
                                {
                                    foreach (var key in deleted.Keys)
                                    {
                                        DALBELIXPublisher.instance.Publish(fieldType, key);
                                    }
                                }
                            }
                            else if (fieldTypeBase == (int) DynamicDataFieldModifiers.DeleteWithAnd)
                            {
                                // Conditional removal through the generic helper with "Id".
                                deleteListDataWithAnd<Mail>(fieldsInfo, ref mailsList, "Id", fieldType, publish);
                            }
                            else if (fieldTypeBase == (int) DynamicDataFieldModifiers.DeleteWithOr)
                            {
                                deleteListDataWithOr<Mail>(fieldsInfo, ref mailsList, "Id", fieldType, publish);
                            }
                            break;

                        // Relations are kept in the dictionary relationsDict, keyed by DstUserId,
                        // so a lookup is a hash access rather than a list scan.
                        case DALBELIXDataSources.Relations:
                            if (fieldTypeBase < (int) DynamicDataFieldModifiers.Delete)
                            {
                                for (var j = 0; j < data.RelationsLength; j++)
                                {
                                    var entry = data.Relations(j);
                                    if (!entry.HasValue) continue;
                                    var item = entry.GetValueOrDefault();
                                    // A DstUserId of 0 is skipped.
                                    if (item.DstUserId == 0) continue;
                                    // Insert-or-replace: an existing key gets the new record, and
                                    // a new key is added.
                                    if (relationsDict.ContainsKey(item.DstUserId))
                                    {
                                        relationsDict[item.DstUserId] = item;
                                    }
                                    else
                                    {
                                        relationsDict.Add(item.DstUserId, item);
                                    }
                                    // The notice key is the DstUserId, not a record Id.
                                    if (publish) DALBELIXPublisher.instance.Publish(fieldType, item.DstUserId);
                                }
                            }
                            else if (fieldTypeBase == (int) DynamicDataFieldModifiers.Delete)
                            {
                                // Delete mode rebuilds relationsDict; the set starts with the old
                                // keys.
                                var deleted = new Dictionary<int, bool>();
                                if (publish)
                                {
                                    // Old keys are read directly from the dictionary's key
                                    // collection.
                                    foreach (var itemId in relationsDict.Keys)
                                    {
                                        deleted.Add(itemId, true);
                                    }
                                }

                                // The dictionary is emptied before the message's relations are
                                // added.
                                relationsDict.Clear();
                                for (var j = 0; j < data.RelationsLength; j++)
                                {
                                    var entry = data.Relations(j);
                                    if (!entry.HasValue) continue;
                                    var item = entry.GetValueOrDefault();
                                    if (item.DstUserId == 0) continue;
                                    // Dictionary.Add throws if the message repeats a DstUserId.
                                    // The list cases, by contrast, keep repeated records during a
                                    // rebuild.
                                    relationsDict.Add(item.DstUserId, item);
                                    // Keys that return are struck off, leaving only the relations
                                    // that disappeared.
                                    if (publish && deleted.ContainsKey(item.DstUserId)) deleted.Remove(item.DstUserId);
                                }

                                if (publish)
                                {
                                    foreach (var key in deleted.Keys)
                                    {
                                        DALBELIXPublisher.instance.Publish(fieldType, key);
                                    }
                                }
                            }
                            else if (fieldTypeBase == (int) DynamicDataFieldModifiers.DeleteWithAnd)
                            {
                                // The dictionary helper is called without a key-name string,
                                // unlike the list helper.
                                deleteDictDataWithAnd<Relations>(fieldsInfo, ref relationsDict, fieldType, publish);
                            }
                            else if (fieldTypeBase == (int) DynamicDataFieldModifiers.DeleteWithOr)
                            {
                                // DeleteWithOr for the dictionary takes the same arguments.
                                deleteDictDataWithOr<Relations>(fieldsInfo, ref relationsDict, fieldType, publish);
                            }
                            break;

                        // Settler records are kept in settlersList, keyed by Id.
                        case DALBELIXDataSources.Settler:
                            if (fieldTypeBase < (int) DynamicDataFieldModifiers.Delete)
                            {
                                for (var j = 0; j < data.SettlerLength; j++)
                                {
                                    var entry = data.Settler(j);
                                    if (!entry.HasValue) continue;
                                    var item = entry.GetValueOrDefault();
                                    // Id 0 records are skipped.
                                    if (item.Id == 0) continue;
                                    // Found by Id and replaced in place, or appended.
                                    var index = settlersList.FindIndex(x => x.Id == item.Id);
                                    if (index >= 0) settlersList[index] = item;
                                    else settlersList.Add(item);
                                    // Published per merged settler.
                                    if (publish) DALBELIXPublisher.instance.Publish(fieldType, item.Id);
                                }
                            }
                            else if (fieldTypeBase == (int) DynamicDataFieldModifiers.Delete)
                            {
                                // Prior settler Ids for the Delete rebuild.
                                var deleted = new Dictionary<int, bool>();
                                if (publish)
                                {
                                    foreach (var item in settlersList)
                                    {
                                        deleted.Add(item.Id, true);
                                    }
                                }

                                // Settlers not in the message are dropped.
                                settlersList.Clear();
                                for (var j = 0; j < data.SettlerLength; j++)
                                {
                                    var entry = data.Settler(j);
                                    if (!entry.HasValue) continue;
                                    var item = entry.GetValueOrDefault();
                                    if (item.Id == 0) continue;
                                    settlersList.Add(item);
                                    // Settlers still present are removed from the notice set.
                                    if (publish && deleted.ContainsKey(item.Id)) deleted.Remove(item.Id);
                                }

                                if (publish)
                                {
                                    foreach (var key in deleted.Keys)
                                    {
                                        DALBELIXPublisher.instance.Publish(fieldType, key);
                                    }
                                }
                            }
                            else if (fieldTypeBase == (int) DynamicDataFieldModifiers.DeleteWithAnd)
                            {
                                // DeleteWithAnd applies the conditions from fieldsInfo to the
                                // settler list.
                                deleteListDataWithAnd<Settler>(fieldsInfo, ref settlersList, "Id", fieldType, publish);
                            }
                            else if (fieldTypeBase == (int) DynamicDataFieldModifiers.DeleteWithOr)
                            {
                                deleteListDataWithOr<Settler>(fieldsInfo, ref settlersList, "Id", fieldType, publish);
                            }
                            break;

                        // TradeCarriage records are kept in tradeCarriagesList, keyed by Id. Like
                        // Army, this source also sets the map movement flag after the switch.
                        case DALBELIXDataSources.TradeCarriage:
                            if (fieldTypeBase < (int) DynamicDataFieldModifiers.Delete)
                            {
                                for (var j = 0; j < data.TradeCarriageLength; j++)
                                {
                                    var entry = data.TradeCarriage(j);
                                    if (!entry.HasValue) continue;
                                    var item = entry.GetValueOrDefault();
                                    // A zero Id record is not stored.
                                    if (item.Id == 0) continue;
                                    // Linear search; carriages 1, 2 with 2 incoming replace index
                                    // 1.
                                    var index = tradeCarriagesList.FindIndex(x => x.Id == item.Id);
                                    if (index >= 0) tradeCarriagesList[index] = item;
                                    else tradeCarriagesList.Add(item);
                                    // Published per incoming carriage Id.
                                    if (publish) DALBELIXPublisher.instance.Publish(fieldType, item.Id);
                                }
                            }
                            else if (fieldTypeBase == (int) DynamicDataFieldModifiers.Delete)
                            {
                                // Delete mode: old carriage Ids, when publishing.
                                var deleted = new Dictionary<int, bool>();
                                if (publish)
                                {
                                    foreach (var item in tradeCarriagesList)
                                    {
                                        deleted.Add(item.Id, true);
                                    }
                                }

                                // Every carriage is cleared before the message's carriages are
                                // added.
                                tradeCarriagesList.Clear();
                                for (var j = 0; j < data.TradeCarriageLength; j++)
                                {
                                    var entry = data.TradeCarriage(j);
                                    if (!entry.HasValue) continue;
                                    var item = entry.GetValueOrDefault();
                                    if (item.Id == 0) continue;
                                    tradeCarriagesList.Add(item);
                                    // Carriages that disappear stay in the set and are announced.
                                    if (publish && deleted.ContainsKey(item.Id)) deleted.Remove(item.Id);
                                }

                                if (publish)
                                {
                                    foreach (var key in deleted.Keys)
                                    {
                                        DALBELIXPublisher.instance.Publish(fieldType, key);
                                    }
                                }
                            }
                            else if (fieldTypeBase == (int) DynamicDataFieldModifiers.DeleteWithAnd)
                            {
                                // The generic helper handles conditional deletes for carriages.
                                deleteListDataWithAnd<TradeCarriage>(fieldsInfo, ref tradeCarriagesList, "Id", fieldType, publish);
                            }
                            else if (fieldTypeBase == (int) DynamicDataFieldModifiers.DeleteWithOr)
                            {
                                deleteListDataWithOr<TradeCarriage>(fieldsInfo, ref tradeCarriagesList, "Id", fieldType, publish);
                            }
                            break;

                        // TradeLot records are kept in tradeLotsList, keyed by Id.
                        case DALBELIXDataSources.TradeLot:
                            if (fieldTypeBase < (int) DynamicDataFieldModifiers.Delete)
                            {
                                for (var j = 0; j < data.TradeLotLength; j++)
                                {
                                    var entry = data.TradeLot(j);
                                    if (!entry.HasValue) continue;
                                    var item = entry.GetValueOrDefault();
                                    // Lots with Id 0 are skipped.
                                    if (item.Id == 0) continue;
                                    // A known lot Id is overwritten; a new lot is appended.
                                    var index = tradeLotsList.FindIndex(x => x.Id == item.Id);
                                    if (index >= 0) tradeLotsList[index] = item;
                                    else tradeLotsList.Add(item);
                                    // Published per merged lot.
                                    if (publish) DALBELIXPublisher.instance.Publish(fieldType, item.Id);
                                }
                            }
                            else if (fieldTypeBase == (int) DynamicDataFieldModifiers.Delete)
                            {
                                // Prior lot Ids for Delete mode.
                                var deleted = new Dictionary<int, bool>();
                                if (publish)
                                {
                                    foreach (var item in tradeLotsList)
                                    {
                                        deleted.Add(item.Id, true);
                                    }
                                }

                                // The list afterwards mirrors the message.
                                tradeLotsList.Clear();
                                for (var j = 0; j < data.TradeLotLength; j++)
                                {
                                    var entry = data.TradeLot(j);
                                    if (!entry.HasValue) continue;
                                    var item = entry.GetValueOrDefault();
                                    if (item.Id == 0) continue;
                                    tradeLotsList.Add(item);
                                    // Lots present both before and after are not published.
                                    if (publish && deleted.ContainsKey(item.Id)) deleted.Remove(item.Id);
                                }

                                if (publish)
                                {
                                    foreach (var key in deleted.Keys)
                                    {
                                        DALBELIXPublisher.instance.Publish(fieldType, key);
                                    }
                                }
                            }
                            else if (fieldTypeBase == (int) DynamicDataFieldModifiers.DeleteWithAnd)
                            {
                                // DeleteWithAnd gets fieldsInfo and the lot list.
                                deleteListDataWithAnd<TradeLot>(fieldsInfo, ref tradeLotsList, "Id", fieldType, publish);
                            }
                            else if (fieldTypeBase == (int) DynamicDataFieldModifiers.DeleteWithOr)
                            {
                                deleteListDataWithOr<TradeLot>(fieldsInfo, ref tradeLotsList, "Id", fieldType, publish);
                            }
                            break;

                        // User records are kept in usersList, keyed by Id.
                        case DALBELIXDataSources.User:
                            if (fieldTypeBase < (int) DynamicDataFieldModifiers.Delete)
                            {
                                for (var j = 0; j < data.UserLength; j++)
                                {
                                    var entry = data.User(j);
                                    if (!entry.HasValue) continue;
                                    var item = entry.GetValueOrDefault();
                                    // A user record with Id 0 is skipped.
                                    if (item.Id == 0) continue;
                                    // With users 7, 9 held and 9, 11 arriving, the list becomes 7,
                                    // 9, 11.
                                    var index = usersList.FindIndex(x => x.Id == item.Id);
                                    if (index >= 0) usersList[index] = item;
                                    else usersList.Add(item);
                                    // In that example 9 and 11 are published.
                                    if (publish) DALBELIXPublisher.instance.Publish(fieldType, item.Id);
                                }
                            }
                            else if (fieldTypeBase == (int) DynamicDataFieldModifiers.Delete)
                            {
                                // Delete mode: the old user Ids, when publishing.
                                var deleted = new Dictionary<int, bool>();
                                if (publish)
                                {
                                    foreach (var item in usersList)
                                    {
                                        deleted.Add(item.Id, true);
                                    }
                                }

                                // All users are cleared before the rebuild.
                                usersList.Clear();
                                for (var j = 0; j < data.UserLength; j++)
                                {
                                    var entry = data.User(j);
                                    if (!entry.HasValue) continue;
                                    var item = entry.GetValueOrDefault();
                                    if (item.Id == 0) continue;
                                    usersList.Add(item);
                                    // Users 7 and 9 before and 9 incoming: 7 is published as
                                    // removed.
                                    if (publish && deleted.ContainsKey(item.Id)) deleted.Remove(item.Id);
                                }

                                if (publish)
                                {
                                    foreach (var key in deleted.Keys)
                                    {
                                        DALBELIXPublisher.instance.Publish(fieldType, key);
                                    }
                                }
                            }
                            else if (fieldTypeBase == (int) DynamicDataFieldModifiers.DeleteWithAnd)
                            {
                                // Conditional deletes go to the generic helper with "Id".
                                deleteListDataWithAnd<User>(fieldsInfo, ref usersList, "Id", fieldType, publish);
                            }
                            else if (fieldTypeBase == (int) DynamicDataFieldModifiers.DeleteWithOr)
                            {
                                deleteListDataWithOr<User>(fieldsInfo, ref usersList, "Id", fieldType, publish);
                            }
                            break;

                        // UserBonus records are kept in userBonusList, keyed by Id. This is
                        // unrelated to the bonus dictionaries filled near the end.
                        case DALBELIXDataSources.UserBonus:
                            if (fieldTypeBase < (int) DynamicDataFieldModifiers.Delete)
                            {
                                for (var j = 0; j < data.UserBonusLength; j++)
                                {
                                    var entry = data.UserBonus(j);
                                    if (!entry.HasValue) continue;
                                    var item = entry.GetValueOrDefault();
                                    // A zero Id means no record.
                                    if (item.Id == 0) continue;
                                    // Lookup by Id, replace or append.
                                    var index = userBonusList.FindIndex(x => x.Id == item.Id);
                                    if (index >= 0) userBonusList[index] = item;
                                    else userBonusList.Add(item);
                                    // Published per incoming record.
                                    if (publish) DALBELIXPublisher.instance.Publish(fieldType, item.Id);
                                }
                            }
                            else if (fieldTypeBase == (int) DynamicDataFieldModifiers.Delete)
                            {
                                // Delete mode: old Ids captured for notices.
                                var deleted = new Dictionary<int, bool>();
                                if (publish)
                                {
                                    foreach (var item in userBonusList)
                                    {
                                        deleted.Add(item.Id, true);
                                    }
                                }

                                // The list is rebuilt from the message alone.
                                userBonusList.Clear();
                                for (var j = 0; j < data.UserBonusLength; j++)
                                {
                                    var entry = data.UserBonus(j);
                                    if (!entry.HasValue) continue;
                                    var item = entry.GetValueOrDefault();
                                    if (item.Id == 0) continue;
                                    userBonusList.Add(item);
                                    // Ids that return are removed from the set.
                                    if (publish && deleted.ContainsKey(item.Id)) deleted.Remove(item.Id);
                                }

                                if (publish)
                                {
                                    foreach (var key in deleted.Keys)
                                    {
                                        DALBELIXPublisher.instance.Publish(fieldType, key);
                                    }
                                }
                            }
                            else if (fieldTypeBase == (int) DynamicDataFieldModifiers.DeleteWithAnd)
                            {
                                // The And helper receives the list and fieldsInfo.
                                deleteListDataWithAnd<UserBonus>(fieldsInfo, ref userBonusList, "Id", fieldType, publish);
                            }
                            else if (fieldTypeBase == (int) DynamicDataFieldModifiers.DeleteWithOr)
                            {
                                deleteListDataWithOr<UserBonus>(fieldsInfo, ref userBonusList, "Id", fieldType, publish);
                            }
                            break;

                        // UserClanHelpCount records are kept in userClanHelpCountsList, keyed by
                        // Id.
                        case DALBELIXDataSources.UserClanHelpCount:
                            if (fieldTypeBase < (int) DynamicDataFieldModifiers.Delete)
                            {
                                for (var j = 0; j < data.UserClanHelpCountLength; j++)
                                {
                                    var entry = data.UserClanHelpCount(j);
                                    if (!entry.HasValue) continue;
                                    var item = entry.GetValueOrDefault();
                                    // Zero Id entries are dropped.
                                    if (item.Id == 0) continue;
                                    // Linear scan by Id for each incoming record.
                                    var index = userClanHelpCountsList.FindIndex(x => x.Id == item.Id);
                                    if (index >= 0) userClanHelpCountsList[index] = item;
                                    else userClanHelpCountsList.Add(item);
                                    // The record Id is published after merging.
                                    if (publish) DALBELIXPublisher.instance.Publish(fieldType, item.Id);
                                }
                            }
                            else if (fieldTypeBase == (int) DynamicDataFieldModifiers.Delete)
                            {
                                // Prior Ids for the Delete rebuild.
                                var deleted = new Dictionary<int, bool>();
                                if (publish)
                                {
                                    foreach (var item in userClanHelpCountsList)
                                    {
                                        deleted.Add(item.Id, true);
                                    }
                                }

                                // Cleared, then filled with the message's records.
                                userClanHelpCountsList.Clear();
                                for (var j = 0; j < data.UserClanHelpCountLength; j++)
                                {
                                    var entry = data.UserClanHelpCount(j);
                                    if (!entry.HasValue) continue;
                                    var item = entry.GetValueOrDefault();
                                    if (item.Id == 0) continue;
                                    userClanHelpCountsList.Add(item);
                                    // Only records that vanished stay in the set.
                                    if (publish && deleted.ContainsKey(item.Id)) deleted.Remove(item.Id);
                                }

                                if (publish)
                                {
                                    foreach (var key in deleted.Keys)
                                    {
                                        DALBELIXPublisher.instance.Publish(fieldType, key);
                                    }
                                }
                            }
                            else if (fieldTypeBase == (int) DynamicDataFieldModifiers.DeleteWithAnd)
                            {
                                // Conditional removal via the generic helper.
                                deleteListDataWithAnd<UserClanHelpCount>(fieldsInfo, ref userClanHelpCountsList, "Id", fieldType, publish);
                            }
                            else if (fieldTypeBase == (int) DynamicDataFieldModifiers.DeleteWithOr)
                            {
                                deleteListDataWithOr<UserClanHelpCount>(fieldsInfo, ref userClanHelpCountsList, "Id", fieldType, publish);
                            }
                            break;

                        // UserDailyBonus records are kept in userDailyBonusList, keyed by Id.
                        case DALBELIXDataSources.UserDailyBonus:
                            if (fieldTypeBase < (int) DynamicDataFieldModifiers.Delete)
                            {
                                for (var j = 0; j < data.UserDailyBonusLength; j++)
                                {
                                    var entry = data.UserDailyBonus(j);
                                    if (!entry.HasValue) continue;
                                    var item = entry.GetValueOrDefault();
                                    // Records with Id 0 are skipped.
                                    if (item.Id == 0) continue;
                                    // A known Id is replaced at its index; a new Id is appended.
                                    var index = userDailyBonusList.FindIndex(x => x.Id == item.Id);
                                    if (index >= 0) userDailyBonusList[index] = item;
                                    else userDailyBonusList.Add(item);
                                    // Published per merged record.
                                    if (publish) DALBELIXPublisher.instance.Publish(fieldType, item.Id);
                                }
                            }
                            else if (fieldTypeBase == (int) DynamicDataFieldModifiers.Delete)
                            {
                                // Delete mode: previous Ids when notices are wanted.
                                var deleted = new Dictionary<int, bool>();
                                if (publish)
                                {
                                    foreach (var item in userDailyBonusList)
                                    {
                                        deleted.Add(item.Id, true);
                                    }
                                }

                                // The list holds only the message's records after this.
                                userDailyBonusList.Clear();
                                for (var j = 0; j < data.UserDailyBonusLength; j++)
                                {
                                    var entry = data.UserDailyBonus(j);
                                    if (!entry.HasValue) continue;
                                    var item = entry.GetValueOrDefault();
                                    if (item.Id == 0) continue;
                                    userDailyBonusList.Add(item);
                                    // Ids present both before and now are not announced.
                                    if (publish && deleted.ContainsKey(item.Id)) deleted.Remove(item.Id);
                                }

                                if (publish)
                                {
                                    foreach (var key in deleted.Keys)
                                    {
                                        DALBELIXPublisher.instance.Publish(fieldType, key);
                                    }
                                }
                            }
                            else if (fieldTypeBase == (int) DynamicDataFieldModifiers.DeleteWithAnd)
                            {
                                // DeleteWithAnd works on this list with the gathered field values.
                                deleteListDataWithAnd<UserDailyBonus>(fieldsInfo, ref userDailyBonusList, "Id", fieldType, publish);
                            }
                            else if (fieldTypeBase == (int) DynamicDataFieldModifiers.DeleteWithOr)
                            {
                                deleteListDataWithOr<UserDailyBonus>(fieldsInfo, ref userDailyBonusList, "Id", fieldType, publish);
                            }
                            break;

                        // UserDailyQuest records are kept in userDailyQuestsList, keyed by Id.
                        case DALBELIXDataSources.UserDailyQuest:
                            if (fieldTypeBase < (int) DynamicDataFieldModifiers.Delete)
                            {
                                for (var j = 0; j < data.UserDailyQuestLength; j++)
                                {
                                    var entry = data.UserDailyQuest(j);
                                    if (!entry.HasValue) continue;
                                    var item = entry.GetValueOrDefault();
                                    // A quest with Id 0 is skipped.
                                    if (item.Id == 0) continue;
                                    // Linear lookup; quests 3, 4, 5 with 4 incoming replace index
                                    // 1.
                                    var index = userDailyQuestsList.FindIndex(x => x.Id == item.Id);
                                    if (index >= 0) userDailyQuestsList[index] = item;
                                    else userDailyQuestsList.Add(item);
                                    // A notice per merged quest.
                                    if (publish) DALBELIXPublisher.instance.Publish(fieldType, item.Id);
                                }
                            }
                            else if (fieldTypeBase == (int) DynamicDataFieldModifiers.Delete)
                            {
                                // Old quest Ids for Delete mode.
                                var deleted = new Dictionary<int, bool>();
                                if (publish)
                                {
                                    foreach (var item in userDailyQuestsList)
                                    {
                                        deleted.Add(item.Id, true);
                                    }
                                }

                                // All daily quests are cleared before the message's ones are
                                // added.
                                userDailyQuestsList.Clear();
                                for (var j = 0; j < data.UserDailyQuestLength; j++)
                                {
                                    var entry = data.UserDailyQuest(j);
                                    if (!entry.HasValue) continue;
                                    var item = entry.GetValueOrDefault();
                                    if (item.Id == 0) continue;
                                    userDailyQuestsList.Add(item);
                                    // Quests that return are not published as removed.
                                    if (publish && deleted.ContainsKey(item.Id)) deleted.Remove(item.Id);
                                }

                                if (publish)
                                {
                                    foreach (var key in deleted.Keys)
                                    {
                                        DALBELIXPublisher.instance.Publish(fieldType, key);
                                    }
                                }
                            }
                            else if (fieldTypeBase == (int) DynamicDataFieldModifiers.DeleteWithAnd)
                            {
                                // The generic helper handles the conditional modes.
                                deleteListDataWithAnd<UserDailyQuest>(fieldsInfo, ref userDailyQuestsList, "Id", fieldType, publish);
                            }
                            else if (fieldTypeBase == (int) DynamicDataFieldModifiers.DeleteWithOr)
                            {
                                deleteListDataWithOr<UserDailyQuest>(fieldsInfo, ref userDailyQuestsList, "Id", fieldType, publish);
                            }
                            break;

                        // UserDailyQuestLastUpdate records are kept in
                        // userDailyQuestLastUpdatesList, keyed by Id.
                        case DALBELIXDataSources.UserDailyQuestLastUpdate:
                            if (fieldTypeBase < (int) DynamicDataFieldModifiers.Delete)
                            {
                                for (var j = 0; j < data.UserDailyQuestLastUpdateLength; j++)
                                {
                                    var entry = data.UserDailyQuestLastUpdate(j);
                                    if (!entry.HasValue) continue;
                                    var item = entry.GetValueOrDefault();
                                    // Zero Ids are skipped.
                                    if (item.Id == 0) continue;
                                    // Replace by Id when found, append otherwise.
                                    var index = userDailyQuestLastUpdatesList.FindIndex(x => x.Id == item.Id);
                                    if (index >= 0) userDailyQuestLastUpdatesList[index] = item;
                                    else userDailyQuestLastUpdatesList.Add(item);
                                    // Published after each merge.
                                    if (publish) DALBELIXPublisher.instance.Publish(fieldType, item.Id);
                                }
                            }
                            else if (fieldTypeBase == (int) DynamicDataFieldModifiers.Delete)
                            {
                                // Prior Ids for the rebuild, when publishing.
                                var deleted = new Dictionary<int, bool>();
                                if (publish)
                                {
                                    foreach (var item in userDailyQuestLastUpdatesList)
                                    {
                                        deleted.Add(item.Id, true);
                                    }
                                }

                                // The list is emptied and refilled from the message.
                                userDailyQuestLastUpdatesList.Clear();
                                for (var j = 0; j < data.UserDailyQuestLastUpdateLength; j++)
                                {
                                    var entry = data.UserDailyQuestLastUpdate(j);
                                    if (!entry.HasValue) continue;
                                    var item = entry.GetValueOrDefault();
                                    if (item.Id == 0) continue;
                                    userDailyQuestLastUpdatesList.Add(item);
                                    // Only records missing from the message remain in the set.
                                    if (publish && deleted.ContainsKey(item.Id)) deleted.Remove(item.Id);
                                }

                                if (publish)
                                {
                                    foreach (var key in deleted.Keys)
                                    {
                                        DALBELIXPublisher.instance.Publish(fieldType, key);
                                    }
                                }
                            }
                            else if (fieldTypeBase == (int) DynamicDataFieldModifiers.DeleteWithAnd)
                            {
                                // fieldsInfo and "Id" go to the And helper.
                                deleteListDataWithAnd<UserDailyQuestLastUpdate>(fieldsInfo, ref userDailyQuestLastUpdatesList, "Id", fieldType, publish);
                            }
                            else if (fieldTypeBase == (int) DynamicDataFieldModifiers.DeleteWithOr)
                            {
                                deleteListDataWithOr<UserDailyQuestLastUpdate>(fieldsInfo, ref userDailyQuestLastUpdatesList, "Id", fieldType, publish);
                            }
                            break;

                        // UserExploreCoordinate records are kept in userExploreCoordinatesList,
                        // keyed by Id.
                        case DALBELIXDataSources.UserExploreCoordinate:
                            if (fieldTypeBase < (int) DynamicDataFieldModifiers.Delete)
                            {
                                for (var j = 0; j < data.UserExploreCoordinateLength; j++)
                                {
                                    var entry = data.UserExploreCoordinate(j);
                                    if (!entry.HasValue) continue;
                                    var item = entry.GetValueOrDefault();
                                    // A record with Id 0 is ignored.
                                    if (item.Id == 0) continue;
                                    // Linear scan per incoming record.
                                    var index = userExploreCoordinatesList.FindIndex(x => x.Id == item.Id);
                                    if (index >= 0) userExploreCoordinatesList[index] = item;
                                    else userExploreCoordinatesList.Add(item);
                                    // The record Id is the notice key.
                                    if (publish) DALBELIXPublisher.instance.Publish(fieldType, item.Id);
                                }
                            }
                            else if (fieldTypeBase == (int) DynamicDataFieldModifiers.Delete)
                            {
                                // Delete mode: old Ids captured for the notices.
                                var deleted = new Dictionary<int, bool>();
                                if (publish)
                                {
                                    foreach (var item in userExploreCoordinatesList)
                                    {
                                        deleted.Add(item.Id, true);
                                    }
                                }

                                // After this Clear only the message's records remain.
                                userExploreCoordinatesList.Clear();
                                for (var j = 0; j < data.UserExploreCoordinateLength; j++)
                                {
                                    var entry = data.UserExploreCoordinate(j);
                                    if (!entry.HasValue) continue;
                                    var item = entry.GetValueOrDefault();
                                    if (item.Id == 0) continue;
                                    userExploreCoordinatesList.Add(item);
                                    // Old Ids 1 and 2 with incoming 2 and 3: the list becomes 2, 3
                                    // and only 1 is published.
                                    if (publish && deleted.ContainsKey(item.Id)) deleted.Remove(item.Id);
                                }

                                if (publish)
                                {
                                    foreach (var key in deleted.Keys)
                                    {
                                        DALBELIXPublisher.instance.Publish(fieldType, key);
                                    }
                                }
                            }
                            else if (fieldTypeBase == (int) DynamicDataFieldModifiers.DeleteWithAnd)
                            {
                                // Conditional deletes pass the list by reference to the helper.
                                deleteListDataWithAnd<UserExploreCoordinate>(fieldsInfo, ref userExploreCoordinatesList, "Id", fieldType, publish);
                            }
                            else if (fieldTypeBase == (int) DynamicDataFieldModifiers.DeleteWithOr)
                            {
                                deleteListDataWithOr<UserExploreCoordinate>(fieldsInfo, ref userExploreCoordinatesList, "Id", fieldType, publish);
                            }
                            break;

                        // UserMark records are kept in userMarksList, keyed by Id. Handling this
                        // source also triggers an immediate map update after the switch.
                        case DALBELIXDataSources.UserMark:
                            if (fieldTypeBase < (int) DynamicDataFieldModifiers.Delete)
                            {
                                for (var j = 0; j < data.UserMarkLength; j++)
                                {
                                    var entry = data.UserMark(j);
                                    if (!entry.HasValue) continue;
                                    var item = entry.GetValueOrDefault();
                                    // Marks with Id 0 are skipped.
                                    if (item.Id == 0) continue;
                                    // An existing mark is replaced in place; a new mark is
                                    // appended.
                                    var index = userMarksList.FindIndex(x => x.Id == item.Id);
                                    if (index >= 0) userMarksList[index] = item;
                                    else userMarksList.Add(item);
                                    // Published per merged mark.
                                    if (publish) DALBELIXPublisher.instance.Publish(fieldType, item.Id);
                                }
                            }
                            else if (fieldTypeBase == (int) DynamicDataFieldModifiers.Delete)
                            {
                                // Prior mark Ids for Delete mode.
                                var deleted = new Dictionary<int, bool>();
                                if (publish)
                                {
                                    foreach (var item in userMarksList)
                                    {
                                        deleted.Add(item.Id, true);
                                    }
                                }

                                // Marks not in the message are removed.
                                userMarksList.Clear();
                                for (var j = 0; j < data.UserMarkLength; j++)
                                {
                                    var entry = data.UserMark(j);
                                    if (!entry.HasValue) continue;
                                    var item = entry.GetValueOrDefault();
                                    if (item.Id == 0) continue;
                                    userMarksList.Add(item);
                                    // Marks that return are struck from the set.
                                    if (publish && deleted.ContainsKey(item.Id)) deleted.Remove(item.Id);
                                }

                                if (publish)
                                {
                                    foreach (var key in deleted.Keys)
                                    {
                                        DALBELIXPublisher.instance.Publish(fieldType, key);
                                    }
                                }
                            }
                            else if (fieldTypeBase == (int) DynamicDataFieldModifiers.DeleteWithAnd)
                            {
                                // The helper applies the DeleteWithAnd conditions to the marks.
                                deleteListDataWithAnd<UserMark>(fieldsInfo, ref userMarksList, "Id", fieldType, publish);
                            }
                            else if (fieldTypeBase == (int) DynamicDataFieldModifiers.DeleteWithOr)
                            {
                                deleteListDataWithOr<UserMark>(fieldsInfo, ref userMarksList, "Id", fieldType, publish);
                            }
                            break;

                        // UserNews records are kept in userNewsList, keyed by Id.
                        case DALBELIXDataSources.UserNews:
                            if (fieldTypeBase < (int) DynamicDataFieldModifiers.Delete)
                            {
                                for (var j = 0; j < data.UserNewsLength; j++)
                                {
                                    var entry = data.UserNews(j);
                                    if (!entry.HasValue) continue;
                                    var item = entry.GetValueOrDefault();
                                    // Zero Id entries are skipped.
                                    if (item.Id == 0) continue;
                                    // Lookup by Id, then replace or append.
                                    var index = userNewsList.FindIndex(x => x.Id == item.Id);
                                    if (index >= 0) userNewsList[index] = item;
                                    else userNewsList.Add(item);
                                    // One notice per incoming news record.
                                    if (publish) DALBELIXPublisher.instance.Publish(fieldType, item.Id);
                                }
                            }
                            else if (fieldTypeBase == (int) DynamicDataFieldModifiers.Delete)
                            {
                                // Delete mode: old news Ids when publishing.
                                var deleted = new Dictionary<int, bool>();
                                if (publish)
                                {
                                    foreach (var item in userNewsList)
                                    {
                                        deleted.Add(item.Id, true);
                                    }
                                }

                                // The list is rebuilt from the message.
                                userNewsList.Clear();
                                for (var j = 0; j < data.UserNewsLength; j++)
                                {
                                    var entry = data.UserNews(j);
                                    if (!entry.HasValue) continue;
                                    var item = entry.GetValueOrDefault();
                                    if (item.Id == 0) continue;
                                    userNewsList.Add(item);
                                    // News that disappeared remains in the set for publishing.
                                    if (publish && deleted.ContainsKey(item.Id)) deleted.Remove(item.Id);
                                }

                                if (publish)
                                {
                                    foreach (var key in deleted.Keys)
                                    {
                                        DALBELIXPublisher.instance.Publish(fieldType, key);
                                    }
                                }
                            }
                            else if (fieldTypeBase == (int) DynamicDataFieldModifiers.DeleteWithAnd)
                            {
                                // Conditional removal through the generic helper.
                                deleteListDataWithAnd<UserNews>(fieldsInfo, ref userNewsList, "Id", fieldType, publish);
                            }
                            else if (fieldTypeBase == (int) DynamicDataFieldModifiers.DeleteWithOr)
                            {
                                deleteListDataWithOr<UserNews>(fieldsInfo, ref userNewsList, "Id", fieldType, publish);
                            }
                            break;

                        // UserOnlineBonus is the one list here matched on UserId rather than Id;
                        // every check, lookup and notice below uses UserId.
                        case DALBELIXDataSources.UserOnlineBonus:
                            if (fieldTypeBase < (int) DynamicDataFieldModifiers.Delete)
                            {
                                for (var j = 0; j < data.UserOnlineBonusLength; j++)
                                {
                                    var entry = data.UserOnlineBonus(j);
                                    if (!entry.HasValue) continue;
                                    var item = entry.GetValueOrDefault();
                                    // A record with UserId 0 is skipped.
                                    if (item.UserId == 0) continue;
                                    // The search compares UserId, so each user has at most one
                                    // entry after a merge.
                                    var index = userOnlineBonusList.FindIndex(x => x.UserId == item.UserId);
                                    if (index >= 0) userOnlineBonusList[index] = item;
                                    else userOnlineBonusList.Add(item);
                                    // The notice key is the UserId.
                                    if (publish) DALBELIXPublisher.instance.Publish(fieldType, item.UserId);
                                }
                            }
                            else if (fieldTypeBase == (int) DynamicDataFieldModifiers.Delete)
                            {
                                // Delete mode: old UserIds, collected when publishing.
                                var deleted = new Dictionary<int, bool>();
                                if (publish)
                                {
                                    foreach (var item in userOnlineBonusList)
                                    {
                                        // Throws if the list holds the same UserId twice.
                                        deleted.Add(item.UserId, true);
                                    }
                                }

                                // The list is cleared before the message's records are added.
                                userOnlineBonusList.Clear();
                                for (var j = 0; j < data.UserOnlineBonusLength; j++)
                                {
                                    var entry = data.UserOnlineBonus(j);
                                    if (!entry.HasValue) continue;
                                    var item = entry.GetValueOrDefault();
                                    if (item.UserId == 0) continue;
                                    userOnlineBonusList.Add(item);
                                    // Users whose record returns are struck off; the rest are
                                    // announced.
                                    if (publish && deleted.ContainsKey(item.UserId)) deleted.Remove(item.UserId);
                                }

                                if (publish)
                                {
                                    foreach (var key in deleted.Keys)
                                    {
                                        DALBELIXPublisher.instance.Publish(fieldType, key);
                                    }
                                }
                            }
                            else if (fieldTypeBase == (int) DynamicDataFieldModifiers.DeleteWithAnd)
                            {
                                // The helper is told to use "UserId" as the key property for this
                                // list.
                                deleteListDataWithAnd<UserOnlineBonus>(fieldsInfo, ref userOnlineBonusList, "UserId", fieldType, publish);
                            }
                            else if (fieldTypeBase == (int) DynamicDataFieldModifiers.DeleteWithOr)
                            {
                                // The Or helper gets the same "UserId" key name.
                                deleteListDataWithOr<UserOnlineBonus>(fieldsInfo, ref userOnlineBonusList, "UserId", fieldType, publish);
                            }
                            break;

                        // UserPremiumItems records are kept in userPremiumItemsList, keyed by Id.
                        case DALBELIXDataSources.UserPremiumItems:
                            if (fieldTypeBase < (int) DynamicDataFieldModifiers.Delete)
                            {
                                for (var j = 0; j < data.UserPremiumItemsLength; j++)
                                {
                                    var entry = data.UserPremiumItems(j);
                                    if (!entry.HasValue) continue;
                                    var item = entry.GetValueOrDefault();
                                    // Id 0 items are skipped.
                                    if (item.Id == 0) continue;
                                    // Linear scan by Id for each incoming item.
                                    var index = userPremiumItemsList.FindIndex(x => x.Id == item.Id);
                                    if (index >= 0) userPremiumItemsList[index] = item;
                                    else userPremiumItemsList.Add(item);
                                    // Published per merged item.
                                    if (publish) DALBELIXPublisher.instance.Publish(fieldType, item.Id);
                                }
                            }
                            else if (fieldTypeBase == (int) DynamicDataFieldModifiers.Delete)
                            {
                                // Prior Ids for Delete mode.
                                var deleted = new Dictionary<int, bool>();
                                if (publish)
                                {
                                    foreach (var item in userPremiumItemsList)
                                    {
                                        deleted.Add(item.Id, true);
                                    }
                                }

                                // Items not in the message are dropped here.
                                userPremiumItemsList.Clear();
                                for (var j = 0; j < data.UserPremiumItemsLength; j++)
                                {
                                    var entry = data.UserPremiumItems(j);
                                    if (!entry.HasValue) continue;
                                    var item = entry.GetValueOrDefault();
                                    if (item.Id == 0) continue;
                                    userPremiumItemsList.Add(item);
                                    // Items present both before and after are not published.
                                    if (publish && deleted.ContainsKey(item.Id)) deleted.Remove(item.Id);
                                }

                                if (publish)
                                {
                                    foreach (var key in deleted.Keys)
                                    {
                                        DALBELIXPublisher.instance.Publish(fieldType, key);
                                    }
                                }
                            }
                            else if (fieldTypeBase == (int) DynamicDataFieldModifiers.DeleteWithAnd)
                            {
                                // DeleteWithAnd receives the premium item list and fieldsInfo.
                                deleteListDataWithAnd<UserPremiumItems>(fieldsInfo, ref userPremiumItemsList, "Id", fieldType, publish);
                            }
                            else if (fieldTypeBase == (int) DynamicDataFieldModifiers.DeleteWithOr)
                            {
                                deleteListDataWithOr<UserPremiumItems>(fieldsInfo, ref userPremiumItemsList, "Id", fieldType, publish);
                            }
                            break;

                        // UserQuest records are kept in userQuestsList, keyed by Id.
                        case DALBELIXDataSources.UserQuest:
                            if (fieldTypeBase < (int) DynamicDataFieldModifiers.Delete)
                            {
                                for (var j = 0; j < data.UserQuestLength; j++)
                                {
                                    var entry = data.UserQuest(j);
                                    if (!entry.HasValue) continue;
                                    var item = entry.GetValueOrDefault();
                                    // Zero-Id quests are skipped.
                                    if (item.Id == 0) continue;
                                    // Quests 10, 11 with 12 incoming become 10, 11, 12.
                                    var index = userQuestsList.FindIndex(x => x.Id == item.Id);
                                    if (index >= 0) userQuestsList[index] = item;
                                    else userQuestsList.Add(item);
                                    // Only 12 is published in that example, as it is the only
                                    // incoming quest.
                                    if (publish) DALBELIXPublisher.instance.Publish(fieldType, item.Id);
                                }
                            }
                            else if (fieldTypeBase == (int) DynamicDataFieldModifiers.Delete)
                            {
                                // Delete mode: the old quest Ids when publishing.
                                var deleted = new Dictionary<int, bool>();
                                if (publish)
                                {
                                    foreach (var item in userQuestsList)
                                    {
                                        deleted.Add(item.Id, true);
                                    }
                                }

                                // All quests are cleared before the rebuild.
                                userQuestsList.Clear();
                                for (var j = 0; j < data.UserQuestLength; j++)
                                {
                                    var entry = data.UserQuest(j);
                                    if (!entry.HasValue) continue;
                                    var item = entry.GetValueOrDefault();
                                    if (item.Id == 0) continue;
                                    userQuestsList.Add(item);
                                    // Quests not carried by the message remain in the set.
                                    if (publish && deleted.ContainsKey(item.Id)) deleted.Remove(item.Id);
                                }

                                if (publish)
                                {
                                    foreach (var key in deleted.Keys)
                                    {
                                        DALBELIXPublisher.instance.Publish(fieldType, key);
                                    }
                                }
                            }
                            else if (fieldTypeBase == (int) DynamicDataFieldModifiers.DeleteWithAnd)
                            {
                                // Conditional removal via the generic helper.
                                deleteListDataWithAnd<UserQuest>(fieldsInfo, ref userQuestsList, "Id", fieldType, publish);
                            }
                            else if (fieldTypeBase == (int) DynamicDataFieldModifiers.DeleteWithOr)
                            {
                                deleteListDataWithOr<UserQuest>(fieldsInfo, ref userQuestsList, "Id", fieldType, publish);
                            }
                            break;

                        // UserQuestCondition records are kept in userQuestConditionsList, keyed by
                        // Id.
                        case DALBELIXDataSources.UserQuestCondition:
                            if (fieldTypeBase < (int) DynamicDataFieldModifiers.Delete)
                            {
                                for (var j = 0; j < data.UserQuestConditionLength; j++)
                                {
                                    var entry = data.UserQuestCondition(j);
                                    if (!entry.HasValue) continue;
                                    var item = entry.GetValueOrDefault();
                                    // Records with Id 0 are ignored.
                                    if (item.Id == 0) continue;
                                    // Replace in place when the Id is found, append otherwise.
                                    var index = userQuestConditionsList.FindIndex(x => x.Id == item.Id);
                                    if (index >= 0) userQuestConditionsList[index] = item;
                                    else userQuestConditionsList.Add(item);
                                    // A notice per merged condition.
                                    if (publish) DALBELIXPublisher.instance.Publish(fieldType, item.Id);
                                }
                            }
                            else if (fieldTypeBase == (int) DynamicDataFieldModifiers.Delete)
                            {
                                // Prior Ids for the rebuild.
                                var deleted = new Dictionary<int, bool>();
                                if (publish)
                                {
                                    foreach (var item in userQuestConditionsList)
                                    {
                                        deleted.Add(item.Id, true);
                                    }
                                }

                                // The list is emptied and refilled.
                                userQuestConditionsList.Clear();
                                for (var j = 0; j < data.UserQuestConditionLength; j++)
                                {
                                    var entry = data.UserQuestCondition(j);
                                    if (!entry.HasValue) continue;
                                    var item = entry.GetValueOrDefault();
                                    if (item.Id == 0) continue;
                                    userQuestConditionsList.Add(item);
                                    // Returning condition Ids are struck off.
                                    if (publish && deleted.ContainsKey(item.Id)) deleted.Remove(item.Id);
                                }

                                if (publish)
                                {
                                    foreach (var key in deleted.Keys)
                                    {
                                        DALBELIXPublisher.instance.Publish(fieldType, key);
                                    }
                                }
                            }
                            else if (fieldTypeBase == (int) DynamicDataFieldModifiers.DeleteWithAnd)
                            {
                                // DeleteWithAnd gets fieldsInfo and "Id".
                                deleteListDataWithAnd<UserQuestCondition>(fieldsInfo, ref userQuestConditionsList, "Id", fieldType, publish);
                            }
                            else if (fieldTypeBase == (int) DynamicDataFieldModifiers.DeleteWithOr)
                            {
                                deleteListDataWithOr<UserQuestCondition>(fieldsInfo, ref userQuestConditionsList, "Id", fieldType, publish);
                            }
                            break;

                        // UserQuestDialogWindowState records are kept in
                        // userQuestDialogWindowStatesList, keyed by Id.
                        case DALBELIXDataSources.UserQuestDialogWindowState:
                            if (fieldTypeBase < (int) DynamicDataFieldModifiers.Delete)
                            {
                                for (var j = 0; j < data.UserQuestDialogWindowStateLength; j++)
                                {
                                    var entry = data.UserQuestDialogWindowState(j);
                                    if (!entry.HasValue) continue;
                                    var item = entry.GetValueOrDefault();
                                    // Id 0 entries are dropped.
                                    if (item.Id == 0) continue;
                                    // Linear search by Id.
                                    var index = userQuestDialogWindowStatesList.FindIndex(x => x.Id == item.Id);
                                    if (index >= 0) userQuestDialogWindowStatesList[index] = item;
                                    else userQuestDialogWindowStatesList.Add(item);
                                    // Published per incoming record.
                                    if (publish) DALBELIXPublisher.instance.Publish(fieldType, item.Id);
                                }
                            }
                            else if (fieldTypeBase == (int) DynamicDataFieldModifiers.Delete)
                            {
                                // Old Ids for Delete mode.
                                var deleted = new Dictionary<int, bool>();
                                if (publish)
                                {
                                    foreach (var item in userQuestDialogWindowStatesList)
                                    {
                                        deleted.Add(item.Id, true);
                                    }
                                }

                                // After this Clear only the message's states remain.
                                userQuestDialogWindowStatesList.Clear();
                                for (var j = 0; j < data.UserQuestDialogWindowStateLength; j++)
                                {
                                    var entry = data.UserQuestDialogWindowState(j);
                                    if (!entry.HasValue) continue;
                                    var item = entry.GetValueOrDefault();
                                    if (item.Id == 0) continue;
                                    userQuestDialogWindowStatesList.Add(item);
                                    // States that disappeared stay in the set for the notices.
                                    if (publish && deleted.ContainsKey(item.Id)) deleted.Remove(item.Id);
                                }

                                if (publish)
                                {
                                    foreach (var key in deleted.Keys)
                                    {
                                        DALBELIXPublisher.instance.Publish(fieldType, key);
                                    }
                                }
                            }
                            else if (fieldTypeBase == (int) DynamicDataFieldModifiers.DeleteWithAnd)
                            {
                                // The generic helper handles the conditional delete.
                                deleteListDataWithAnd<UserQuestDialogWindowState>(fieldsInfo, ref userQuestDialogWindowStatesList, "Id", fieldType, publish);
                            }
                            else if (fieldTypeBase == (int) DynamicDataFieldModifiers.DeleteWithOr)
                            {
                                deleteListDataWithOr<UserQuestDialogWindowState>(fieldsInfo, ref userQuestDialogWindowStatesList, "Id", fieldType, publish);
                            }
                            break;

                        // UserRespectContracts records are kept in userRespectContractsList, keyed
                        // by Id.
                        case DALBELIXDataSources.UserRespectContracts:
                            if (fieldTypeBase < (int) DynamicDataFieldModifiers.Delete)
                            {
                                for (var j = 0; j < data.UserRespectContractsLength; j++)
                                {
                                    var entry = data.UserRespectContracts(j);
                                    if (!entry.HasValue) continue;
                                    var item = entry.GetValueOrDefault();
                                    // A contract with Id 0 is skipped.
                                    if (item.Id == 0) continue;
                                    // A known contract is replaced at its index; a new one is
                                    // appended.
                                    var index = userRespectContractsList.FindIndex(x => x.Id == item.Id);
                                    if (index >= 0) userRespectContractsList[index] = item;
                                    else userRespectContractsList.Add(item);
                                    // Published after each merge.
                                    if (publish) DALBELIXPublisher.instance.Publish(fieldType, item.Id);
                                }
                            }
                            else if (fieldTypeBase == (int) DynamicDataFieldModifiers.Delete)
                            {
                                // Delete mode: prior contract Ids when publishing.
                                var deleted = new Dictionary<int, bool>();
                                if (publish)
                                {
                                    foreach (var item in userRespectContractsList)
                                    {
                                        deleted.Add(item.Id, true);
                                    }
                                }

                                // Contracts not in the message are dropped.
                                userRespectContractsList.Clear();
                                for (var j = 0; j < data.UserRespectContractsLength; j++)
                                {
                                    var entry = data.UserRespectContracts(j);
                                    if (!entry.HasValue) continue;
                                    var item = entry.GetValueOrDefault();
                                    if (item.Id == 0) continue;
                                    userRespectContractsList.Add(item);
                                    // Contracts that return are not announced.
                                    if (publish && deleted.ContainsKey(item.Id)) deleted.Remove(item.Id);
                                }

                                if (publish)
                                {
                                    foreach (var key in deleted.Keys)
                                    {
                                        DALBELIXPublisher.instance.Publish(fieldType, key);
                                    }
                                }
                            }
                            else if (fieldTypeBase == (int) DynamicDataFieldModifiers.DeleteWithAnd)
                            {
                                // The And helper gets the list by reference.
                                deleteListDataWithAnd<UserRespectContracts>(fieldsInfo, ref userRespectContractsList, "Id", fieldType, publish);
                            }
                            else if (fieldTypeBase == (int) DynamicDataFieldModifiers.DeleteWithOr)
                            {
                                deleteListDataWithOr<UserRespectContracts>(fieldsInfo, ref userRespectContractsList, "Id", fieldType, publish);
                            }
                            break;

                        // UserRunes records are kept in userRunesList, keyed by Id. The rune bonus
                        // dictionaries near the end are filled separately.
                        case DALBELIXDataSources.UserRunes:
                            if (fieldTypeBase < (int) DynamicDataFieldModifiers.Delete)
                            {
                                for (var j = 0; j < data.UserRunesLength; j++)
                                {
                                    var entry = data.UserRunes(j);
                                    if (!entry.HasValue) continue;
                                    var item = entry.GetValueOrDefault();
                                    // Zero Ids are skipped.
                                    if (item.Id == 0) continue;
                                    // Linear lookup by Id.
                                    var index = userRunesList.FindIndex(x => x.Id == item.Id);
                                    if (index >= 0) userRunesList[index] = item;
                                    else userRunesList.Add(item);
                                    // Published per merged rune.
                                    if (publish) DALBELIXPublisher.instance.Publish(fieldType, item.Id);
                                }
                            }
                            else if (fieldTypeBase == (int) DynamicDataFieldModifiers.Delete)
                            {
                                // Prior rune Ids for Delete mode.
                                var deleted = new Dictionary<int, bool>();
                                if (publish)
                                {
                                    foreach (var item in userRunesList)
                                    {
                                        deleted.Add(item.Id, true);
                                    }
                                }

                                // The list is cleared and rebuilt.
                                userRunesList.Clear();
                                for (var j = 0; j < data.UserRunesLength; j++)
                                {
                                    var entry = data.UserRunes(j);
                                    if (!entry.HasValue) continue;
                                    var item = entry.GetValueOrDefault();
                                    if (item.Id == 0) continue;
                                    userRunesList.Add(item);
                                    // Only runes missing from the message stay in the set.
                                    if (publish && deleted.ContainsKey(item.Id)) deleted.Remove(item.Id);
                                }

                                if (publish)
                                {
                                    foreach (var key in deleted.Keys)
                                    {
                                        DALBELIXPublisher.instance.Publish(fieldType, key);
                                    }
                                }
                            }
                            else if (fieldTypeBase == (int) DynamicDataFieldModifiers.DeleteWithAnd)
                            {
                                // Conditional removal via the generic helper.
                                deleteListDataWithAnd<UserRunes>(fieldsInfo, ref userRunesList, "Id", fieldType, publish);
                            }
                            else if (fieldTypeBase == (int) DynamicDataFieldModifiers.DeleteWithOr)
                            {
                                deleteListDataWithOr<UserRunes>(fieldsInfo, ref userRunesList, "Id", fieldType, publish);
                            }
                            break;

                        // UserRunesQueue records are kept in userRunesQueuesList, keyed by Id.
                        case DALBELIXDataSources.UserRunesQueue:
                            if (fieldTypeBase < (int) DynamicDataFieldModifiers.Delete)
                            {
                                for (var j = 0; j < data.UserRunesQueueLength; j++)
                                {
                                    var entry = data.UserRunesQueue(j);
                                    if (!entry.HasValue) continue;
                                    var item = entry.GetValueOrDefault();
                                    // Queue entries with Id 0 are skipped.
                                    if (item.Id == 0) continue;
                                    // Replace by Id, or append.
                                    var index = userRunesQueuesList.FindIndex(x => x.Id == item.Id);
                                    if (index >= 0) userRunesQueuesList[index] = item;
                                    else userRunesQueuesList.Add(item);
                                    // A notice per merged queue entry.
                                    if (publish) DALBELIXPublisher.instance.Publish(fieldType, item.Id);
                                }
                            }
                            else if (fieldTypeBase == (int) DynamicDataFieldModifiers.Delete)
                            {
                                // Old Ids when publishing.
                                var deleted = new Dictionary<int, bool>();
                                if (publish)
                                {
                                    foreach (var item in userRunesQueuesList)
                                    {
                                        deleted.Add(item.Id, true);
                                    }
                                }

                                // The queue list mirrors the message after this.
                                userRunesQueuesList.Clear();
                                for (var j = 0; j < data.UserRunesQueueLength; j++)
                                {
                                    var entry = data.UserRunesQueue(j);
                                    if (!entry.HasValue) continue;
                                    var item = entry.GetValueOrDefault();
                                    if (item.Id == 0) continue;
                                    userRunesQueuesList.Add(item);
                                    // Returning entries are struck from the set.
                                    if (publish && deleted.ContainsKey(item.Id)) deleted.Remove(item.Id);
                                }

                                if (publish)
                                {
                                    foreach (var key in deleted.Keys)
                                    {
                                        DALBELIXPublisher.instance.Publish(fieldType, key);
                                    }
                                }
                            }
                            else if (fieldTypeBase == (int) DynamicDataFieldModifiers.DeleteWithAnd)
                            {
                                // fieldsInfo and "Id" go to the And helper.
                                deleteListDataWithAnd<UserRunesQueue>(fieldsInfo, ref userRunesQueuesList, "Id", fieldType, publish);
                            }
                            else if (fieldTypeBase == (int) DynamicDataFieldModifiers.DeleteWithOr)
                            {
                                deleteListDataWithOr<UserRunesQueue>(fieldsInfo, ref userRunesQueuesList, "Id", fieldType, publish);
                            }
                            break;

                        // UserTournamentAwards records are kept in userTournamentAwardsList, keyed
                        // by Id.
                        case DALBELIXDataSources.UserTournamentAwards:
                            if (fieldTypeBase < (int) DynamicDataFieldModifiers.Delete)
                            {
                                for (var j = 0; j < data.UserTournamentAwardsLength; j++)
                                {
                                    var entry = data.UserTournamentAwards(j);
                                    if (!entry.HasValue) continue;
                                    var item = entry.GetValueOrDefault();
                                    // Id 0 awards are skipped.
                                    if (item.Id == 0) continue;
                                    // Linear scan by Id.
                                    var index = userTournamentAwardsList.FindIndex(x => x.Id == item.Id);
                                    if (index >= 0) userTournamentAwardsList[index] = item;
                                    else userTournamentAwardsList.Add(item);
                                    // Published per merged award.
                                    if (publish) DALBELIXPublisher.instance.Publish(fieldType, item.Id);
                                }
                            }
                            else if (fieldTypeBase == (int) DynamicDataFieldModifiers.Delete)
                            {
                                // Prior award Ids for Delete mode.
                                var deleted = new Dictionary<int, bool>();
                                if (publish)
                                {
                                    foreach (var item in userTournamentAwardsList)
                                    {
                                        deleted.Add(item.Id, true);
                                    }
                                }

                                // All awards are cleared before the rebuild.
                                userTournamentAwardsList.Clear();
                                for (var j = 0; j < data.UserTournamentAwardsLength; j++)
                                {
                                    var entry = data.UserTournamentAwards(j);
                                    if (!entry.HasValue) continue;
                                    var item = entry.GetValueOrDefault();
                                    if (item.Id == 0) continue;
                                    userTournamentAwardsList.Add(item);
                                    // Awards that disappeared remain in the set.
                                    if (publish && deleted.ContainsKey(item.Id)) deleted.Remove(item.Id);
                                }

                                if (publish)
                                {
                                    foreach (var key in deleted.Keys)
                                    {
                                        DALBELIXPublisher.instance.Publish(fieldType, key);
                                    }
                                }
                            }
                            else if (fieldTypeBase == (int) DynamicDataFieldModifiers.DeleteWithAnd)
                            {
                                // The generic helper handles conditional deletes.
                                deleteListDataWithAnd<UserTournamentAwards>(fieldsInfo, ref userTournamentAwardsList, "Id", fieldType, publish);
                            }
                            else if (fieldTypeBase == (int) DynamicDataFieldModifiers.DeleteWithOr)
                            {
                                deleteListDataWithOr<UserTournamentAwards>(fieldsInfo, ref userTournamentAwardsList, "Id", fieldType, publish);
                            }
                            break;

                        // UserTournamentPersonalAwards records are kept in
                        // userTournamentPersonalAwardsList, keyed by Id.
                        case DALBELIXDataSources.UserTournamentPersonalAwards:
                            if (fieldTypeBase < (int) DynamicDataFieldModifiers.Delete)
                            {
                                for (var j = 0; j < data.UserTournamentPersonalAwardsLength; j++)
                                {
                                    var entry = data.UserTournamentPersonalAwards(j);
                                    if (!entry.HasValue) continue;
                                    var item = entry.GetValueOrDefault();
                                    // A zero Id is skipped.
                                    if (item.Id == 0) continue;
                                    // A known Id is replaced in place; a new one is appended.
                                    var index = userTournamentPersonalAwardsList.FindIndex(x => x.Id == item.Id);
                                    if (index >= 0) userTournamentPersonalAwardsList[index] = item;
                                    else userTournamentPersonalAwardsList.Add(item);
                                    // Published per incoming record.
                                    if (publish) DALBELIXPublisher.instance.Publish(fieldType, item.Id);
                                }
                            }
                            else if (fieldTypeBase == (int) DynamicDataFieldModifiers.Delete)
                            {
                                // Old Ids for the rebuild.
                                var deleted = new Dictionary<int, bool>();
                                if (publish)
                                {
                                    foreach (var item in userTournamentPersonalAwardsList)
                                    {
                                        deleted.Add(item.Id, true);
                                    }
                                }

                                // The list is emptied and refilled from the message.
                                userTournamentPersonalAwardsList.Clear();
                                for (var j = 0; j < data.UserTournamentPersonalAwardsLength; j++)
                                {
                                    var entry = data.UserTournamentPersonalAwards(j);
                                    if (!entry.HasValue) continue;
                                    var item = entry.GetValueOrDefault();
                                    if (item.Id == 0) continue;
                                    userTournamentPersonalAwardsList.Add(item);
                                    // Ids that return are not published.
                                    if (publish && deleted.ContainsKey(item.Id)) deleted.Remove(item.Id);
                                }

                                if (publish)
                                {
                                    foreach (var key in deleted.Keys)
                                    {
                                        DALBELIXPublisher.instance.Publish(fieldType, key);
                                    }
                                }
                            }
                            else if (fieldTypeBase == (int) DynamicDataFieldModifiers.DeleteWithAnd)
                            {
                                // DeleteWithAnd gets the list and the collected values.
                                deleteListDataWithAnd<UserTournamentPersonalAwards>(fieldsInfo, ref userTournamentPersonalAwardsList, "Id", fieldType, publish);
                            }
                            else if (fieldTypeBase == (int) DynamicDataFieldModifiers.DeleteWithOr)
                            {
                                deleteListDataWithOr<UserTournamentPersonalAwards>(fieldsInfo, ref userTournamentPersonalAwardsList, "Id", fieldType, publish);
                            }
                            break;

                        // UserTournaments records are kept in userTournamentsList, keyed by Id.
                        case DALBELIXDataSources.UserTournaments:
                            if (fieldTypeBase < (int) DynamicDataFieldModifiers.Delete)
                            {
                                for (var j = 0; j < data.UserTournamentsLength; j++)
                                {
                                    var entry = data.UserTournaments(j);
                                    if (!entry.HasValue) continue;
                                    var item = entry.GetValueOrDefault();
                                    // Tournaments with Id 0 are skipped.
                                    if (item.Id == 0) continue;
                                    // Linear lookup by Id.
                                    var index = userTournamentsList.FindIndex(x => x.Id == item.Id);
                                    if (index >= 0) userTournamentsList[index] = item;
                                    else userTournamentsList.Add(item);
                                    // One notice per merged tournament.
                                    if (publish) DALBELIXPublisher.instance.Publish(fieldType, item.Id);
                                }
                            }
                            else if (fieldTypeBase == (int) DynamicDataFieldModifiers.Delete)
                            {
                                // Prior Ids for Delete mode.
                                var deleted = new Dictionary<int, bool>();
                                if (publish)
                                {
                                    foreach (var item in userTournamentsList)
                                    {
                                        deleted.Add(item.Id, true);
                                    }
                                }

                                // Tournaments not in the message are dropped.
                                userTournamentsList.Clear();
                                for (var j = 0; j < data.UserTournamentsLength; j++)
                                {
                                    var entry = data.UserTournaments(j);
                                    if (!entry.HasValue) continue;
                                    var item = entry.GetValueOrDefault();
                                    if (item.Id == 0) continue;
                                    userTournamentsList.Add(item);
                                    // Tournaments still present are struck from the set.
                                    if (publish && deleted.ContainsKey(item.Id)) deleted.Remove(item.Id);
                                }

                                if (publish)
                                {
                                    foreach (var key in deleted.Keys)
                                    {
                                        DALBELIXPublisher.instance.Publish(fieldType, key);
                                    }
                                }
                            }
                            else if (fieldTypeBase == (int) DynamicDataFieldModifiers.DeleteWithAnd)
                            {
                                // Conditional removal via the generic helper.
                                deleteListDataWithAnd<UserTournaments>(fieldsInfo, ref userTournamentsList, "Id", fieldType, publish);
                            }
                            else if (fieldTypeBase == (int) DynamicDataFieldModifiers.DeleteWithOr)
                            {
                                deleteListDataWithOr<UserTournaments>(fieldsInfo, ref userTournamentsList, "Id", fieldType, publish);
                            }
                            break;

                        // UserVipInfo records are kept in userVipInfosList, keyed by Id. The
                        // vipBonuses dictionary below is filled separately.
                        case DALBELIXDataSources.UserVipInfo:
                            if (fieldTypeBase < (int) DynamicDataFieldModifiers.Delete)
                            {
                                for (var j = 0; j < data.UserVipInfoLength; j++)
                                {
                                    var entry = data.UserVipInfo(j);
                                    if (!entry.HasValue) continue;
                                    var item = entry.GetValueOrDefault();
                                    // A zero Id is ignored.
                                    if (item.Id == 0) continue;
                                    // Replace or append by Id.
                                    var index = userVipInfosList.FindIndex(x => x.Id == item.Id);
                                    if (index >= 0) userVipInfosList[index] = item;
                                    else userVipInfosList.Add(item);
                                    // Published per merged record.
                                    if (publish) DALBELIXPublisher.instance.Publish(fieldType, item.Id);
                                }
                            }
                            else if (fieldTypeBase == (int) DynamicDataFieldModifiers.Delete)
                            {
                                // Old Ids when publishing.
                                var deleted = new Dictionary<int, bool>();
                                if (publish)
                                {
                                    foreach (var item in userVipInfosList)
                                    {
                                        deleted.Add(item.Id, true);
                                    }
                                }

                                // The list is cleared and refilled.
                                userVipInfosList.Clear();
                                for (var j = 0; j < data.UserVipInfoLength; j++)
                                {
                                    var entry = data.UserVipInfo(j);
                                    if (!entry.HasValue) continue;
                                    var item = entry.GetValueOrDefault();
                                    if (item.Id == 0) continue;
                                    userVipInfosList.Add(item);
                                    // Only records that vanished stay in the set.
                                    if (publish && deleted.ContainsKey(item.Id)) deleted.Remove(item.Id);
                                }

                                if (publish)
                                {
                                    foreach (var key in deleted.Keys)
                                    {
                                        DALBELIXPublisher.instance.Publish(fieldType, key);
                                    }
                                }
                            }
                            else if (fieldTypeBase == (int) DynamicDataFieldModifiers.DeleteWithAnd)
                            {
                                // The And helper receives the list by reference.
                                deleteListDataWithAnd<UserVipInfo>(fieldsInfo, ref userVipInfosList, "Id", fieldType, publish);
                            }
                            else if (fieldTypeBase == (int) DynamicDataFieldModifiers.DeleteWithOr)
                            {
                                deleteListDataWithOr<UserVipInfo>(fieldsInfo, ref userVipInfosList, "Id", fieldType, publish);
                            }
                            break;

                        // UserErrorReport records are kept in userErrorReportsList, keyed by Id.
                        // The separate BinaryUserReport case fills userReports.
                        case DALBELIXDataSources.UserErrorReport:
                            if (fieldTypeBase < (int) DynamicDataFieldModifiers.Delete)
                            {
                                for (var j = 0; j < data.UserErrorReportLength; j++)
                                {
                                    var entry = data.UserErrorReport(j);
                                    if (!entry.HasValue) continue;
                                    var item = entry.GetValueOrDefault();
                                    // Id 0 reports are skipped.
                                    if (item.Id == 0) continue;
                                    // Linear search by Id.
                                    var index = userErrorReportsList.FindIndex(x => x.Id == item.Id);
                                    if (index >= 0) userErrorReportsList[index] = item;
                                    else userErrorReportsList.Add(item);
                                    // Published per merged report.
                                    if (publish) DALBELIXPublisher.instance.Publish(fieldType, item.Id);
                                }
                            }
                            else if (fieldTypeBase == (int) DynamicDataFieldModifiers.Delete)
                            {
                                // Prior Ids for Delete mode.
                                var deleted = new Dictionary<int, bool>();
                                if (publish)
                                {
                                    foreach (var item in userErrorReportsList)
                                    {
                                        deleted.Add(item.Id, true);
                                    }
                                }

                                // Reports not in the message are dropped.
                                userErrorReportsList.Clear();
                                for (var j = 0; j < data.UserErrorReportLength; j++)
                                {
                                    var entry = data.UserErrorReport(j);
                                    if (!entry.HasValue) continue;
                                    var item = entry.GetValueOrDefault();
                                    if (item.Id == 0) continue;
                                    userErrorReportsList.Add(item);
                                    // Returning reports are struck from the set.
                                    if (publish && deleted.ContainsKey(item.Id)) deleted.Remove(item.Id);
                                }

                                if (publish)
                                {
                                    foreach (var key in deleted.Keys)
                                    {
                                        DALBELIXPublisher.instance.Publish(fieldType, key);
                                    }
                                }
                            }
                            else if (fieldTypeBase == (int) DynamicDataFieldModifiers.DeleteWithAnd)
                            {
                                // Conditional removal via the generic helper.
                                deleteListDataWithAnd<UserErrorReport>(fieldsInfo, ref userErrorReportsList, "Id", fieldType, publish);
                            }
                            else if (fieldTypeBase == (int) DynamicDataFieldModifiers.DeleteWithOr)
                            {
                                deleteListDataWithOr<UserErrorReport>(fieldsInfo, ref userErrorReportsList, "Id", fieldType, publish);
                            }
                            break;

                        // MapNpc entries are kept in the dictionary mapNpcsDict, keyed by
                        // CellCoordinate, so each coordinate holds at most one record.
                        case DALBELIXDataSources.MapNpc:
                            if (fieldTypeBase < (int) DynamicDataFieldModifiers.Delete)
                            {
                                for (var j = 0; j < data.MapNpcLength; j++)
                                {
                                    var entry = data.MapNpc(j);
                                    if (!entry.HasValue) continue;
                                    var item = entry.GetValueOrDefault();
                                    // CellCoordinate 0 is skipped, so nothing is ever stored under
                                    // coordinate 0.
                                    if (item.CellCoordinate == 0) continue;
                                    // An NPC arriving for an occupied coordinate replaces the one
                                    // stored there.
                                    if (mapNpcsDict.ContainsKey(item.CellCoordinate))
                                    {
                                        mapNpcsDict[item.CellCoordinate] = item;
                                    }
                                    else
                                    {
                                        mapNpcsDict.Add(item.CellCoordinate, item);
                                    }
                                    // The notice key is the coordinate, not a record Id.
                                    if (publish) DALBELIXPublisher.instance.Publish(fieldType, item.CellCoordinate);
                                }
                            }
                            else if (fieldTypeBase == (int) DynamicDataFieldModifiers.Delete)
                            {
                                // Delete mode rebuilds mapNpcsDict; the set starts with the old
                                // coordinates when publishing.
                                var deleted = new Dictionary<int, bool>();
                                if (publish)
                                {
                                    foreach (var itemId in mapNpcsDict.Keys)
                                    {
                                        deleted.Add(itemId, true);
                                    }
                                }

                                // Every NPC is removed before the message's NPCs are added.
                                mapNpcsDict.Clear();
                                for (var j = 0; j < data.MapNpcLength; j++)
                                {
                                    var entry = data.MapNpc(j);
                                    if (!entry.HasValue) continue;
                                    var item = entry.GetValueOrDefault();
                                    if (item.CellCoordinate == 0) continue;
                                    // Add throws if the message carries two NPCs for the same
                                    // CellCoordinate.
                                    mapNpcsDict.Add(item.CellCoordinate, item);
                                    // Coordinates that are filled again are struck off; emptied
                                    // coordinates are announced.
                                    if (publish && deleted.ContainsKey(item.CellCoordinate)) deleted.Remove(item.CellCoordinate);
                                }

                                if (publish)
                                {
                                    foreach (var key in deleted.Keys)
                                    {
                                        DALBELIXPublisher.instance.Publish(fieldType, key);
                                    }
                                }
                            }
                            else if (fieldTypeBase == (int) DynamicDataFieldModifiers.DeleteWithAnd)
                            {
                                // The dictionary helper is called with the field values and
                                // mapNpcsDict, without a key-name string.
                                deleteDictDataWithAnd<MapNpc>(fieldsInfo, ref mapNpcsDict, fieldType, publish);
                            }
                            else if (fieldTypeBase == (int) DynamicDataFieldModifiers.DeleteWithOr)
                            {
                                deleteDictDataWithOr<MapNpc>(fieldsInfo, ref mapNpcsDict, fieldType, publish);
                            }
                            break;

                        // ZombieDefencersCount records are kept in zombieDefencersCountsList,
                        // keyed by Id.
                        case DALBELIXDataSources.ZombieDefencersCount:
                            if (fieldTypeBase < (int) DynamicDataFieldModifiers.Delete)
                            {
                                for (var j = 0; j < data.ZombieDefencersCountLength; j++)
                                {
                                    var entry = data.ZombieDefencersCount(j);
                                    if (!entry.HasValue) continue;
                                    var item = entry.GetValueOrDefault();
                                    // Zero Ids are skipped.
                                    if (item.Id == 0) continue;
                                    // Replace by Id, or append.
                                    var index = zombieDefencersCountsList.FindIndex(x => x.Id == item.Id);
                                    if (index >= 0) zombieDefencersCountsList[index] = item;
                                    else zombieDefencersCountsList.Add(item);
                                    // Published per merged record.
                                    if (publish) DALBELIXPublisher.instance.Publish(fieldType, item.Id);
                                }
                            }
                            else if (fieldTypeBase == (int) DynamicDataFieldModifiers.Delete)
                            {
                                // Old Ids for Delete mode.
                                var deleted = new Dictionary<int, bool>();
                                if (publish)
                                {
                                    foreach (var item in zombieDefencersCountsList)
                                    {
                                        deleted.Add(item.Id, true);
                                    }
                                }

                                // The list is cleared and rebuilt.
                                zombieDefencersCountsList.Clear();
                                for (var j = 0; j < data.ZombieDefencersCountLength; j++)
                                {
                                    var entry = data.ZombieDefencersCount(j);
                                    if (!entry.HasValue) continue;
                                    var item = entry.GetValueOrDefault();
                                    if (item.Id == 0) continue;
                                    zombieDefencersCountsList.Add(item);
                                    // Records that vanish stay in the set for publishing.
                                    if (publish && deleted.ContainsKey(item.Id)) deleted.Remove(item.Id);
                                }

                                if (publish)
                                {
                                    foreach (var key in deleted.Keys)
                                    {
                                        DALBELIXPublisher.instance.Publish(fieldType, key);
                                    }
                                }
                            }
                            else if (fieldTypeBase == (int) DynamicDataFieldModifiers.DeleteWithAnd)
                            {
                                // Conditional removal via the generic helper.
                                deleteListDataWithAnd<ZombieDefencersCount>(fieldsInfo, ref zombieDefencersCountsList, "Id", fieldType, publish);
                            }
                            else if (fieldTypeBase == (int) DynamicDataFieldModifiers.DeleteWithOr)
                            {
                                deleteListDataWithOr<ZombieDefencersCount>(fieldsInfo, ref zombieDefencersCountsList, "Id", fieldType, publish);
                            }
                            break;

                        // QuestChapterRestrictions records are kept in
                        // questChapterRestrictionsList, keyed by Id.
                        case DALBELIXDataSources.QuestChapterRestrictions:
                            if (fieldTypeBase < (int) DynamicDataFieldModifiers.Delete)
                            {
                                for (var j = 0; j < data.QuestChapterRestrictionsLength; j++)
                                {
                                    var entry = data.QuestChapterRestrictions(j);
                                    if (!entry.HasValue) continue;
                                    var item = entry.GetValueOrDefault();
                                    // Id 0 records are skipped.
                                    if (item.Id == 0) continue;
                                    // Linear lookup by Id.
                                    var index = questChapterRestrictionsList.FindIndex(x => x.Id == item.Id);
                                    if (index >= 0) questChapterRestrictionsList[index] = item;
                                    else questChapterRestrictionsList.Add(item);
                                    // Published per merged record.
                                    if (publish) DALBELIXPublisher.instance.Publish(fieldType, item.Id);
                                }
                            }
                            else if (fieldTypeBase == (int) DynamicDataFieldModifiers.Delete)
                            {
                                // Prior Ids for Delete mode.
                                var deleted = new Dictionary<int, bool>();
                                if (publish)
                                {
                                    foreach (var item in questChapterRestrictionsList)
                                    {
                                        deleted.Add(item.Id, true);
                                    }
                                }

                                // The list mirrors the message after this.
                                questChapterRestrictionsList.Clear();
                                for (var j = 0; j < data.QuestChapterRestrictionsLength; j++)
                                {
                                    var entry = data.QuestChapterRestrictions(j);
                                    if (!entry.HasValue) continue;
                                    var item = entry.GetValueOrDefault();
                                    if (item.Id == 0) continue;
                                    questChapterRestrictionsList.Add(item);
                                    // Returning Ids are struck from the set.
                                    if (publish && deleted.ContainsKey(item.Id)) deleted.Remove(item.Id);
                                }

                                if (publish)
                                {
                                    foreach (var key in deleted.Keys)
                                    {
                                        DALBELIXPublisher.instance.Publish(fieldType, key);
                                    }
                                }
                            }
                            else if (fieldTypeBase == (int) DynamicDataFieldModifiers.DeleteWithAnd)
                            {
                                // The And helper gets the list by reference.
                                deleteListDataWithAnd<QuestChapterRestrictions>(fieldsInfo, ref questChapterRestrictionsList, "Id", fieldType, publish);
                            }
                            else if (fieldTypeBase == (int) DynamicDataFieldModifiers.DeleteWithOr)
                            {
                                deleteListDataWithOr<QuestChapterRestrictions>(fieldsInfo, ref questChapterRestrictionsList, "Id", fieldType, publish);
                            }
                            break;

                        // UserQuestChapter records are kept in userQuestChaptersList, keyed by Id.
                        case DALBELIXDataSources.UserQuestChapter:
                            if (fieldTypeBase < (int) DynamicDataFieldModifiers.Delete)
                            {
                                for (var j = 0; j < data.UserQuestChapterLength; j++)
                                {
                                    var entry = data.UserQuestChapter(j);
                                    if (!entry.HasValue) continue;
                                    var item = entry.GetValueOrDefault();
                                    // A chapter with Id 0 is skipped.
                                    if (item.Id == 0) continue;
                                    // Replace in place or append.
                                    var index = userQuestChaptersList.FindIndex(x => x.Id == item.Id);
                                    if (index >= 0) userQuestChaptersList[index] = item;
                                    else userQuestChaptersList.Add(item);
                                    // A notice per merged chapter.
                                    if (publish) DALBELIXPublisher.instance.Publish(fieldType, item.Id);
                                }
                            }
                            else if (fieldTypeBase == (int) DynamicDataFieldModifiers.Delete)
                            {
                                // Old chapter Ids when publishing.
                                var deleted = new Dictionary<int, bool>();
                                if (publish)
                                {
                                    foreach (var item in userQuestChaptersList)
                                    {
                                        deleted.Add(item.Id, true);
                                    }
                                }

                                // All chapters are cleared before the rebuild.
                                userQuestChaptersList.Clear();
                                for (var j = 0; j < data.UserQuestChapterLength; j++)
                                {
                                    var entry = data.UserQuestChapter(j);
                                    if (!entry.HasValue) continue;
                                    var item = entry.GetValueOrDefault();
                                    if (item.Id == 0) continue;
                                    userQuestChaptersList.Add(item);
                                    // Chapters missing from the message remain in the set.
                                    if (publish && deleted.ContainsKey(item.Id)) deleted.Remove(item.Id);
                                }

                                if (publish)
                                {
                                    foreach (var key in deleted.Keys)
                                    {
                                        DALBELIXPublisher.instance.Publish(fieldType, key);
                                    }
                                }
                            }
                            else if (fieldTypeBase == (int) DynamicDataFieldModifiers.DeleteWithAnd)
                            {
                                // Conditional removal via the generic helper.
                                deleteListDataWithAnd<UserQuestChapter>(fieldsInfo, ref userQuestChaptersList, "Id", fieldType, publish);
                            }
                            else if (fieldTypeBase == (int) DynamicDataFieldModifiers.DeleteWithOr)
                            {
                                deleteListDataWithOr<UserQuestChapter>(fieldsInfo, ref userQuestChaptersList, "Id", fieldType, publish);
                            }
                            break;

                        // MailLast records are kept in mailLastsList, keyed by Id, separately from
                        // mailsList.
                        case DALBELIXDataSources.MailLast:
                            if (fieldTypeBase < (int) DynamicDataFieldModifiers.Delete)
                            {
                                for (var j = 0; j < data.MailLastLength; j++)
                                {
                                    var entry = data.MailLast(j);
                                    if (!entry.HasValue) continue;
                                    var item = entry.GetValueOrDefault();
                                    // Id 0 entries are skipped.
                                    if (item.Id == 0) continue;
                                    // Linear search by Id.
                                    var index = mailLastsList.FindIndex(x => x.Id == item.Id);
                                    if (index >= 0) mailLastsList[index] = item;
                                    else mailLastsList.Add(item);
                                    // Published per merged record.
                                    if (publish) DALBELIXPublisher.instance.Publish(fieldType, item.Id);
                                }
                            }
                            else if (fieldTypeBase == (int) DynamicDataFieldModifiers.Delete)
                            {
                                // Prior Ids for Delete mode.
                                var deleted = new Dictionary<int, bool>();
                                if (publish)
                                {
                                    foreach (var item in mailLastsList)
                                    {
                                        deleted.Add(item.Id, true);
                                    }
                                }

                                // The list is cleared and rebuilt from the message.
                                mailLastsList.Clear();
                                for (var j = 0; j < data.MailLastLength; j++)
                                {
                                    var entry = data.MailLast(j);
                                    if (!entry.HasValue) continue;
                                    var item = entry.GetValueOrDefault();
                                    if (item.Id == 0) continue;
                                    mailLastsList.Add(item);
                                    // Only vanished Ids stay in the set to be announced.
                                    if (publish && deleted.ContainsKey(item.Id)) deleted.Remove(item.Id);
                                }

                                if (publish)
                                {
                                    foreach (var key in deleted.Keys)
                                    {
                                        DALBELIXPublisher.instance.Publish(fieldType, key);
                                    }
                                }
                            }
                            else if (fieldTypeBase == (int) DynamicDataFieldModifiers.DeleteWithAnd)
                            {
                                // fieldsInfo and "Id" go to the And helper.
                                deleteListDataWithAnd<MailLast>(fieldsInfo, ref mailLastsList, "Id", fieldType, publish);
                            }
                            else if (fieldTypeBase == (int) DynamicDataFieldModifiers.DeleteWithOr)
                            {
                                deleteListDataWithOr<MailLast>(fieldsInfo, ref mailLastsList, "Id", fieldType, publish);
                            }
                            break;

                        // Bonus sources ignore the mode. Every time the source is listed, its
                        // dictionary is emptied and refilled, so a bonus type missing from the
                        // message disappears. Nothing is published for these sources.
                        case DALBELIXDataSources.ActiveUserBonuses:
                            // Clearing first makes the dictionary an exact copy of the message's
                            // bonus entries.
                            activeUserBonuses.Clear ();
                            for (var j = 0; j < data.ActiveUserBonusesLength; j++)
                            {
                                var entry = data.ActiveUserBonuses(j);
                                if (!entry.HasValue) continue;
                                var item = entry.GetValueOrDefault();
                                // Keyed by BonusType with no zero check. Dictionary.Add throws if
                                // the message lists the same BonusType twice.
                                activeUserBonuses.Add(item.BonusType, item.BonusAmount);
                            }
                            break;

                        case DALBELIXDataSources.HeroDynamicBonuses:
                            // heroDynamicBonuses is rebuilt the same way: cleared, then filled
                            // from the message regardless of mode.
                            heroDynamicBonuses.Clear ();
                            for (var j = 0; j < data.HeroDynamicBonusesLength; j++)
                            {
                                var entry = data.HeroDynamicBonuses(j);
                                if (!entry.HasValue) continue;
                                var item = entry.GetValueOrDefault();
                                // A repeated BonusType in the message makes Add throw.
                                heroDynamicBonuses.Add(item.BonusType, item.BonusAmount);
                            }
                            break;

                        case DALBELIXDataSources.HeroItemDynamicBonuses:
                            // heroItemDynamicBonuses is fully replaced by the message's entries.
                            heroItemDynamicBonuses.Clear ();
                            for (var j = 0; j < data.HeroItemDynamicBonusesLength; j++)
                            {
                                var entry = data.HeroItemDynamicBonuses(j);
                                if (!entry.HasValue) continue;
                                var item = entry.GetValueOrDefault();
                                // One entry per BonusType; a repeat throws.
                                heroItemDynamicBonuses.Add(item.BonusType, item.BonusAmount);
                            }
                            break;

                        case DALBELIXDataSources.HeroItemStaticBonuses:
                            // heroItemStaticBonuses is cleared and refilled, with no notices sent.
                            heroItemStaticBonuses.Clear ();
                            for (var j = 0; j < data.HeroItemStaticBonusesLength; j++)
                            {
                                var entry = data.HeroItemStaticBonuses(j);
                                if (!entry.HasValue) continue;
                                var item = entry.GetValueOrDefault();
                                // The stored value is the BonusAmount under its BonusType key.
                                heroItemStaticBonuses.Add(item.BonusType, item.BonusAmount);
                            }
                            break;

                        case DALBELIXDataSources.HeroStaticBonuses:
                            // heroStaticBonuses is replaced wholesale each time the source
                            // appears.
                            heroStaticBonuses.Clear ();
                            for (var j = 0; j < data.HeroStaticBonusesLength; j++)
                            {
                                var entry = data.HeroStaticBonuses(j);
                                if (!entry.HasValue) continue;
                                var item = entry.GetValueOrDefault();
                                // A duplicate BonusType throws here.
                                heroStaticBonuses.Add(item.BonusType, item.BonusAmount);
                            }
                            break;

                        case DALBELIXDataSources.RoomBonuses:
                            // roomBonuses is cleared and refilled; it is unrelated to
                            // cityRoomBonusList above.
                            roomBonuses.Clear ();
                            for (var j = 0; j < data.RoomBonusesLength; j++)
                            {
                                var entry = data.RoomBonuses(j);
                                if (!entry.HasValue) continue;
                                var item = entry.GetValueOrDefault();
                                // Keyed by BonusType; repeated types throw.
                                roomBonuses.Add(item.BonusType, item.BonusAmount);
                            }
                            break;

                        case DALBELIXDataSources.RunesDynamicBonuses:
                            // runesDynamicBonuses is rebuilt from the message.
                            runesDynamicBonuses.Clear ();
                            for (var j = 0; j < data.RunesDynamicBonusesLength; j++)
                            {
                                var entry = data.RunesDynamicBonuses(j);
                                if (!entry.HasValue) continue;
                                var item = entry.GetValueOrDefault();
                                // One entry per BonusType.
                                runesDynamicBonuses.Add(item.BonusType, item.BonusAmount);
                            }
                            break;

                        case DALBELIXDataSources.RunesStaticBonuses:
                            // runesStaticBonuses is cleared and refilled.
                            runesStaticBonuses.Clear ();
                            for (var j = 0; j < data.RunesStaticBonusesLength; j++)
                            {
                                var entry = data.RunesStaticBonuses(j);
                                if (!entry.HasValue) continue;
                                var item = entry.GetValueOrDefault();
                                // A repeated BonusType throws.
                                runesStaticBonuses.Add(item.BonusType, item.BonusAmount);
                            }
                            break;

                        case DALBELIXDataSources.ScienceBonuses:
                            // scienceBonuses is fully replaced by the message's entries.
                            scienceBonuses.Clear ();
                            for (var j = 0; j < data.ScienceBonusesLength; j++)
                            {
                                var entry = data.ScienceBonuses(j);
                                if (!entry.HasValue) continue;
                                var item = entry.GetValueOrDefault();
                                // Stored as BonusType to BonusAmount.
                                scienceBonuses.Add(item.BonusType, item.BonusAmount);
                            }
                            break;

                        case DALBELIXDataSources.VipBonuses:
                            // vipBonuses is cleared and refilled regardless of mode.
                            vipBonuses.Clear ();
                            for (var j = 0; j < data.VipBonusesLength; j++)
                            {
                                var entry = data.VipBonuses(j);
                                if (!entry.HasValue) continue;
                                var item = entry.GetValueOrDefault();
                                // A duplicate BonusType in the message throws.
                                vipBonuses.Add(item.BonusType, item.BonusAmount);
                            }
                            break;

                        case DALBELIXDataSources.MessagesCounters:
                            // This source is one object rather than a vector, and it ignores the
                            // mode.
                            var messagesCountersNullable = data.MessageCounters;
                            // A missing value leaves messagesCounters as it was and publishes
                            // nothing.
                            if (messagesCountersNullable.HasValue)
                            {
                                messagesCounters = messagesCountersNullable.GetValueOrDefault();
                                // Published under the fixed key 1, since there is only one
                                // counters record.
                                if (publish) DALBELIXPublisher.instance.Publish(fieldType, 1);
                            }
                            break;

                        case DALBELIXDataSources.ChatMessageRedis:
                            // This source always merges, whatever the mode. Even in Delete mode
                            // nothing is removed from redisChatMessages.
                            for (var j = 0; j < data.ChatMessageRedisLength; j++)
                            {
                                var entry = data.ChatMessageRedis(j);
                                if (!entry.HasValue) continue;
                                var item = entry.GetValueOrDefault();
                                // Records with Id 0 are skipped.
                                if (item.Id == 0) continue;
                                // Linear lookup by Id, then replace in place or append.
                                var index = redisChatMessages.FindIndex(x => x.Id == item.Id);
                                if (index >= 0) redisChatMessages[index] = item;
                                else redisChatMessages.Add(item);
                                // One notice per merged record.
                                if (publish) DALBELIXPublisher.instance.Publish(fieldType, item.Id);
                            }
                            break;

                        case DALBELIXDataSources.Concealment:
                            // Concealment ignores the mode and treats concealmentList as a set of
                            // UserIds.
                            for (var j = 0; j < data.ConcealmentLength; j++)
                            {
                                var entry = data.Concealment(j);
                                if (!entry.HasValue) continue;
                                var item = entry.GetValueOrDefault();
                                // UserId 0 is skipped.
                                if (item.UserId == 0) continue;
                                // Flag 1 or above adds the UserId if it is absent; 0 or below
                                // removes it if present. UserId 42 sent with Flag 2 and later with
                                // Flag 0 ends up removed.
                                if (item.Flag >= 1)
                                {
                                    if (!concealmentList.Contains(item.UserId))
                                    {
                                        concealmentList.Add(item.UserId);
                                    }
                                }
                                else
                                {
                                    if (concealmentList.Contains(item.UserId))
                                    {
                                        concealmentList.Remove(item.UserId);
                                    }
                                }
                                // Published for every entry with a nonzero UserId, even when the
                                // list did not change.
                                if (publish) DALBELIXPublisher.instance.Publish(fieldType, item.UserId);
                            }
                            break;

                        case DALBELIXDataSources.BinaryUserReport:
                            // Reports arrive as serialized byte bodies and are decoded into
                            // userReports, keyed by record Id. This case ignores the mode.
                            for (var j = 0; j < data.BinaryUserReportLength; j++)
                            {
                                var entry = data.BinaryUserReport(j);
                                if (!entry.HasValue) continue;
                                var item = entry.GetValueOrDefault();
                                var data_raw_wrapper = item.GetBodyBytes();
                                // A record without a body is skipped.
                                if (!data_raw_wrapper.HasValue) continue;
                                var itemId = item.Id;
                                var data_raw_wrapper_unwrapped = data_raw_wrapper.GetValueOrDefault();
                                // The body is a segment of a larger buffer. The loop copies Count
                                // bytes starting at Offset into a standalone array: Offset 40 and
                                // Count 3 copy Array[40] to Array[42] into data_raw[0] to
                                // data_raw[2].
                                var data_raw = new byte[data_raw_wrapper_unwrapped.Count];
                                for (var k = 0; k < data_raw_wrapper_unwrapped.Count; k++) {
                                    data_raw [k] = data_raw_wrapper_unwrapped.Array [k + data_raw_wrapper_unwrapped.Offset];
                                }
                                com.synelix.proto.UserReportRecord value = null;
                                try
                                {
                                    // A body that fails to deserialize is logged and skipped, so
                                    // one bad report does not stop the rest of the parse.
                                    value = com.synelix.proto.UserReportRecord.Deserialize(data_raw);
                                }
                                catch (Exception ex)
                                {
                                    // Logged through the _sb buffer with elapsed seconds when one
                                    // exists, otherwise as a Unity error.
                                    if (_sb != null)
                                    {
                                        _sb.AppendFormat("{0} Parse. DALBELIXDataSources.BinaryUserReport Exception: {1}\n",
                                            0.001 * _instance._sw.ElapsedMilliseconds, ex);
                                    }
                                    else
                                    {
                                        Debug.LogError(ex);
                                    }
                                }
                                // value stays null when Deserialize threw, and a null result is
                                // skipped the same way.
                                if (value == null) continue;
                                // Insert-or-replace by Id. There is no zero check here, so Id 0 is
                                // stored like any other.
                                if (!userReports.ContainsKey(itemId))
                                {
                                    userReports.Add(itemId, value);
                                }
                                else
                                {
                                    userReports[itemId] = value;
                                }
                                // The notice key is the report Id.
                                if (publish) DALBELIXPublisher.instance.Publish(fieldType, itemId);
                            }
                            break;
                }

                // Runs for every Index entry after its case, whatever the mode and whether or not
                // publish is set. Army and TradeCarriage only set needUpdateMovements on the map
                // controller.
                if (fieldType == DALBELIXDataSources.Army || fieldType == DALBELIXDataSources.TradeCarriage)
                {
                    GlobalMapController.getInstance().needUpdateMovements = true;
                }
                // UserMark instead calls updateMap at once, during the parse; a message listing
                // UserMark twice calls it twice.
                if (fieldType == DALBELIXDataSources.UserMark)
                {
                    GlobalMapController.getInstance().updateMap();
                }
            }
            // UpdateSelfs gets the same data and runs only on the publishing path, after all
            // sources are applied and before the batch is closed.
            if (publish) UpdateSelfs(data);
            // The result depends only on the count FinishChanges returns, not on how many records
            // were merged here. A count of 0 gives false even when collections changed.
            return DALBELIXPublisher.instance.FinishChanges() > 0;
        }
    }
}
