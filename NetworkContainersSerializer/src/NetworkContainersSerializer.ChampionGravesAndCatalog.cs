/*
 * Encodes and decodes champion-grave, grave-harvest and champion-catalog containers in the
 * protocol-buffers wire format, using protobuf-net's ProtoWriter and ProtoReader directly rather
 * than reflection. Each Write emits a property only when it differs from its default, under a
 * fixed field number, and recurses into nested containers as length-prefixed sub-messages. Each
 * Read loops over incoming field headers, creates its target lazily if none was passed in, and
 * dispatches on the field number. Repeated fields are appended to any collection the target
 * already holds, so reading into an existing object merges rather than replaces. The numbers used
 * here must match the numbers the readers expect for each container.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using ProtoBuf.Meta;
using SollaRix.Services;
using SollaRix.Services.Containers.Champions;
using SollaRix.Services.Containers.Ultimates;
using SollaRix.Services.Enums.Network;

public sealed partial class NetworkContainersSerializer : TypeModel
{
		/// <summary>
		/// Writes DebugMessage as field 1, each grave location as a nested field-2 message and
		/// OpResult as field 3; a property left at its default produces no bytes, so a reader keeps
		/// whatever that property already holds.
		/// </summary>
		private static void Write(ChampionGraveLocationsListContainer a, ProtoWriter b)
		{
			string g = a.DebugMessage;
			// A null message is skipped entirely rather than written as an empty string, so the
			// field is absent on the wire.
			if (g != null)
			{
								ProtoWriter.WriteFieldHeader(1, WireType.String, b);
								ProtoWriter.WriteString(g, b);
			}
			IList<ChampionGraveLocationContainer> h = a.Items;
			if (h != null)
			{
								IList<ChampionGraveLocationContainer> c = h;
								// Items go out unpacked: every element gets its own field-2 header
								// followed by its own length-prefixed body, so three locations
								// produce three separate field-2 records.
								foreach (ChampionGraveLocationContainer i in c)
								{
																ProtoWriter.WriteFieldHeader(2, WireType.String, b);
																// StartSubItem reserves the length prefix and
																// EndSubItem fills it in once the nested Write has
																// finished, so the two calls must stay paired around
																// the nested write, with the token handed back.
																SubItemToken e = ProtoWriter.StartSubItem(i, b);
																Write(i, b);
																ProtoWriter.EndSubItem(e, b);
								}
			}
			OperationResult j = a.OpResult;
			// Nop is skipped because it is the default value; a reader that never sees field 3
			// leaves OpResult untouched.
			if (j != OperationResult.Nop)
			{
								ProtoWriter.WriteFieldHeader(3, WireType.Variant, b);
								OperationResult f = j;
								if (f == OperationResult.Nop)
								{
																ProtoWriter.WriteInt32((int)OperationResult.Nop, b);
								}
								else
								{
																// The chain writes each known member as its integer
																// value; any other value, such as (OperationResult)7
																// produced by a cast, reaches ThrowEnumException
																// instead of putting an unknown number on the wire.
																if (f == OperationResult.Ok)
																{
																								ProtoWriter.WriteInt32((int)OperationResult.Ok, b);
																}
																else
																{
																								if (f == OperationResult.Error)
																								{
																																ProtoWriter.WriteInt32((int)OperationResult.Error, b);
																								}
																								else
																								{
																																if (f == OperationResult.Warning)
																																{
																																								ProtoWriter.WriteInt32((int)OperationResult.Warning, b);
																																}
																																else
																																{
																																								ProtoWriter.ThrowEnumException(b, f);
																																}
																								}
																}
								}
			}
		}
		/// <summary>
		/// Fills the instance passed in, or a new one when it is null, from the fields of the
		/// current message, and returns it; nested location items are read by the matching Read
		/// overload.
		/// </summary>
		private static ChampionGraveLocationsListContainer Read(ChampionGraveLocationsListContainer a, ProtoReader b)
		{
			// Holds the decoded enum; each valid switch case assigns it before it is copied to
			// OpResult.
			OperationResult i = default(OperationResult);
			int c;
			// ReadFieldHeader returns zero at the end of the stream or at the length limit of the
			// enclosing sub-message, which is what stops this loop when the container is itself
			// nested.
			while ((c = b.ReadFieldHeader()) > 0)
			{
								string d;
								if (c != 1)
								{
																if (c != 2)
																{
																								if (c != 3)
																								{
																																// The target is created on the first field of any
																																// kind, and NoteObject registers it with the reader
																																// so object references can resolve to it;
																																// unrecognised field numbers are skipped with
																																// SkipField, so extra fields from a sender do not
																																// break decoding.
																																if (a == null)
																																{
																																								a = new ChampionGraveLocationsListContainer();
																																								ProtoReader.NoteObject(a, b);
																																}
																																b.SkipField();
																								}
																								else
																								{
																																if (a == null)
																																{
																																								a = new ChampionGraveLocationsListContainer();
																																								ProtoReader.NoteObject(a, b);
																																}
																																// Wire values 0 to 3 map to Nop, Ok, Error and
																																// Warning; any other number, for example 5, throws
																																// through ThrowEnumException.
																																int g = b.ReadInt32();
																																switch (g)
																																{
																																case 0:
																																								i = OperationResult.Nop;
																																								break;
																																case 1:
																																								i = OperationResult.Ok;
																																								break;
																																case 2:
																																								i = OperationResult.Error;
																																								break;
																																case 3:
																																								i = OperationResult.Warning;
																																								break;
																																default:
																																								b.ThrowEnumException(typeof(OperationResult), g);
																																								break;
																																}
																																a.OpResult = i;
																																continue;
																								}
																}
																else
																{
																								if (a == null)
																								{
																																a = new ChampionGraveLocationsListContainer();
																																ProtoReader.NoteObject(a, b);
																								}
																								// An existing Items list is reused, so decoded items
																								// are appended to it; f keeps the original reference
																								// so the code can tell later whether a new list was
																								// created.
																								List<ChampionGraveLocationContainer> e = a.Items;
																								List<ChampionGraveLocationContainer> f = e;
																								if (e == null)
																								{
																																e = new List<ChampionGraveLocationContainer>();
																								}
																								int g = b.FieldNumber;
																								// A do-while is used because the header of the first
																								// item has already been consumed; TryReadFieldHeader
																								// consumes the next header only when it carries the
																								// same field number, so a run of consecutive field-2
																								// records is gathered in one pass.
																								do
																								{
																																List<ChampionGraveLocationContainer> l = e;
																																SubItemToken h = ProtoReader.StartSubItem(b);
																																// Passing null makes the nested Read create a fresh
																																// location object for every record.
																																ChampionGraveLocationContainer m = Read((ChampionGraveLocationContainer)null, b);
																																ProtoReader.EndSubItem(h, b);
																																l.Add(m);
																								}
																								while (b.TryReadFieldHeader(g));
																								// f becomes null when the items went into the list
																								// already on the object, so the setter runs only for
																								// a newly created list; with Items null, a new list
																								// is assigned, while an existing list of 2 plus 3
																								// read items simply grows to 5.
																								f = f == e ? null : e;
																								if (f != null)
																								{
																																a.Items = f;
																								}
																}
								}
								else
								{
																if (a == null)
																{
																								a = new ChampionGraveLocationsListContainer();
																								ProtoReader.NoteObject(a, b);
																}
																d = b.ReadString();
																// A null string is not assigned, so DebugMessage
																// keeps its previous value.
																if (d != null)
																{
																								a.DebugMessage = d;
																}
								}
			}
			// A message with no fields still yields a new, registered instance rather than null.
			if (a == null)
			{
								a = new ChampionGraveLocationsListContainer();
								ProtoReader.NoteObject(a, b);
			}
			return a;
		}
		/// <summary>
		/// Writes the harvested grave ids as field 1, one Variant record per id, followed by
		/// DebugMessage as field 2 and OpResult as field 3; a null array writes nothing for field
		/// 1.
		/// </summary>
		private static void Write(ChampionGravesHarvestContainer a, ProtoWriter b)
		{
			int[] f = a.CollectGravesIds;
			if (f != null)
			{
								int[] g = f;
								// Ids are sent unpacked, so [4, 7] becomes two field-1 records; a
								// negative id is written as a ten-byte varint by WriteInt32.
								foreach (int h in g)
								{
																ProtoWriter.WriteFieldHeader(1, WireType.Variant, b);
																ProtoWriter.WriteInt32(h, b);
								}
			}
			string h2 = a.DebugMessage;
			if (h2 != null)
			{
								ProtoWriter.WriteFieldHeader(2, WireType.String, b);
								ProtoWriter.WriteString(h2, b);
			}
			OperationResult i = a.OpResult;
			if (i != OperationResult.Nop)
			{
								ProtoWriter.WriteFieldHeader(3, WireType.Variant, b);
								OperationResult e = i;
								if (e == OperationResult.Nop)
								{
																ProtoWriter.WriteInt32((int)OperationResult.Nop, b);
								}
								else
								{
																if (e == OperationResult.Ok)
																{
																								ProtoWriter.WriteInt32((int)OperationResult.Ok, b);
																}
																else
																{
																								if (e == OperationResult.Error)
																								{
																																ProtoWriter.WriteInt32((int)OperationResult.Error, b);
																								}
																								else
																								{
																																if (e == OperationResult.Warning)
																																{
																																								ProtoWriter.WriteInt32((int)OperationResult.Warning, b);
																																}
																																else
																																{
																																								ProtoWriter.ThrowEnumException(b, e);
																																}
																								}
																}
								}
			}
		}
		/// <summary>
		/// Fills or creates a harvest container; ids read from the wire are appended after any ids
		/// the target already holds.
		/// </summary>
		private static ChampionGravesHarvestContainer Read(ChampionGravesHarvestContainer a, ProtoReader b)
		{
			OperationResult i = default(OperationResult);
			int c;
			while ((c = b.ReadFieldHeader()) > 0)
			{
								int[] d;
								int[] e;
								if (c != 1)
								{
																if (c != 2)
																{
																								if (c != 3)
																								{
																																if (a == null)
																																{
																																								a = new ChampionGravesHarvestContainer();
																																								ProtoReader.NoteObject(a, b);
																																}
																																b.SkipField();
																								}
																								else
																								{
																																if (a == null)
																																{
																																								a = new ChampionGravesHarvestContainer();
																																								ProtoReader.NoteObject(a, b);
																																}
																																int g = b.ReadInt32();
																																switch (g)
																																{
																																case 0:
																																								i = OperationResult.Nop;
																																								break;
																																case 1:
																																								i = OperationResult.Ok;
																																								break;
																																case 2:
																																								i = OperationResult.Error;
																																								break;
																																case 3:
																																								i = OperationResult.Warning;
																																								break;
																																default:
																																								b.ThrowEnumException(typeof(OperationResult), g);
																																								break;
																																}
																																a.OpResult = i;
																																continue;
																								}
																}
																else
																{
																								if (a == null)
																								{
																																a = new ChampionGravesHarvestContainer();
																																ProtoReader.NoteObject(a, b);
																								}
																								string h = b.ReadString();
																								if (h != null)
																								{
																																a.DebugMessage = h;
																								}
																								continue;
																}
								}
								else
								{
																if (a == null)
																{
																								a = new ChampionGravesHarvestContainer();
																								ProtoReader.NoteObject(a, b);
																}
																// d holds the current array so the new values can be
																// placed after it.
																d = a.CollectGravesIds;
																List<int> f = new List<int>();
																// Both encodings of a repeated int are accepted:
																// separate Variant records, as written above, or one
																// packed length-delimited block of varints, marked
																// by the String wire type.
																if (b.WireType != WireType.String)
																{
																								int g = b.FieldNumber;
																								do
																								{
																																f.Add(b.ReadInt32());
																								}
																								while (b.TryReadFieldHeader(g));
																}
																else
																{
																								SubItemToken h = ProtoReader.StartSubItem(b);
																								// HasSubValue keeps returning true until the packed
																								// block's declared length is consumed.
																								while (ProtoReader.HasSubValue(WireType.Variant, b))
																								{
																																f.Add(b.ReadInt32());
																								}
																								ProtoReader.EndSubItem(h, b);
																}
																// m is the old length, zero when there was no array;
																// the new array holds the old ids first and the
																// decoded ones after, so existing [4, 7] plus
																// decoded [9] gives [4, 7, 9].
																int[] l = d;
																int m;
																if (d == null)
																{
																								m = 0;
																}
																else
																{
																								m = l.Length;
																}
																int i2;
																i2 = m;
																e = new int[m + f.Count];
																if (i2 != 0)
																{
																								d.CopyTo(e, 0);
																}
																f.CopyTo(e, i2);
																if (e != null)
																{
																								a.CollectGravesIds = e;
																}
								}
			}
			// An empty message still returns a new instance rather than null.
			if (a == null)
			{
								a = new ChampionGravesHarvestContainer();
								ProtoReader.NoteObject(a, b);
			}
			return a;
		}
		/// <summary>
		/// Writes DebugMessage, the champion entries as nested field-2 messages, OpResult as field
		/// 3 and the ultimate entries as nested field-4 messages; null array elements are skipped.
		/// </summary>
		private static void Write(ChampionsCatalogContainer a, ProtoWriter b)
		{
			string h = a.DebugMessage;
			if (h != null)
			{
								ProtoWriter.WriteFieldHeader(1, WireType.String, b);
								ProtoWriter.WriteString(h, b);
			}
			ChampionsCatalogEntryContainer[] i = a.Entries;
			SubItemToken e;
			if (i != null)
			{
								ChampionsCatalogEntryContainer[] j = i;
								foreach (ChampionsCatalogEntryContainer k in j)
								{
																// Skipping nulls means an array such as [x, null, y]
																// arrives as two entries, and the reader cannot
																// restore the gap.
																if (k != null)
                                                                {
                                                                  ProtoWriter.WriteFieldHeader(2, WireType.String, b);
                                                                  e = ProtoWriter.StartSubItem(k, b);
                                                                  Write(k, b);
                                                                  ProtoWriter.EndSubItem(e, b);
                                                                }
								}
			}
			// Same enum encoding as the other containers: Nop is omitted, known members become 0
			// to 3, anything else throws.
			OperationResult l = a.OpResult;
			if (l != OperationResult.Nop)
			{
																	ProtoWriter.WriteFieldHeader(3, WireType.Variant, b);
 																									OperationResult f = l;
																																if (f == OperationResult.Nop)
																																{
																																																ProtoWriter.WriteInt32((int)OperationResult.Nop, b);
																																}
																																else
																																{
																																								if (f == OperationResult.Ok)
																																								{
																																																ProtoWriter.WriteInt32((int)OperationResult.Ok, b);
																																								}
																																								else
																																								{
																																																if (f == OperationResult.Error)
																																																{
																																																								ProtoWriter.WriteInt32((int)OperationResult.Error, b);
																																																}
																																																else
																																																{
																																																								if (f == OperationResult.Warning)
																																																								{
																																																																ProtoWriter.WriteInt32((int)OperationResult.Warning, b);
																																																								}
																																																								else
																																																								{
																																																																ProtoWriter.ThrowEnumException(b, f);
																																																								}
																																																}
																																								}
																																}
			}
			// Field 4 is written after field 3; readers dispatch on the number, not on position,
			// so this order does not need to match the numbering.
			UltimatesDataCatalogEntryContainer[] m = a.UltimateEntries;
			if (m != null)
			{
								UltimatesDataCatalogEntryContainer[] n = m;
								foreach (UltimatesDataCatalogEntryContainer o in n)
								{
																if (o != null)
                                                                {
                                                                  ProtoWriter.WriteFieldHeader(4, WireType.String, b);
                                                                  e = ProtoWriter.StartSubItem(o, b);
                                                                  Write(o, b);
                                                                  ProtoWriter.EndSubItem(e, b);
                                                                }
								}
			}
		}
		/// <summary>
		/// Fills or creates a catalog; both entry arrays are extended with newly decoded items
		/// rather than replaced.
		/// </summary>
		private static ChampionsCatalogContainer Read(ChampionsCatalogContainer a, ProtoReader b)
		{
			OperationResult j = default(OperationResult);
			int c;
			while ((c = b.ReadFieldHeader()) > 0)
			{
								string d;
								if (c != 1)
								{
																if (c != 2)
																{
																								if (c != 3)
																								{
																																if (c != 4)
																																{
																																								if (a == null)
																																								{
																																																a = new ChampionsCatalogContainer();
																																																ProtoReader.NoteObject(a, b);
																																								}
																																								b.SkipField();
																																}
																																else
																																{
																																								if (a == null)
																																								{
																																																a = new ChampionsCatalogContainer();
																																																ProtoReader.NoteObject(a, b);
																																								}
																																								// Decoded ultimate entries are collected in a list
																																								// first, then joined onto the end of any existing
																																								// UltimateEntries array.
																																								UltimatesDataCatalogEntryContainer[] k = a.UltimateEntries;
																																								UltimatesDataCatalogEntryContainer[] l;
																																								List<UltimatesDataCatalogEntryContainer> m = new List<UltimatesDataCatalogEntryContainer>();
																																								// TryReadFieldHeader with this number pulls in only
																																								// consecutive field-4 records; a later run after
																																								// another field re-enters this branch and appends
																																								// again.
																																								int i = b.FieldNumber;
																																								do
																																								{
																																																List<UltimatesDataCatalogEntryContainer> v = m;
																																																SubItemToken n = ProtoReader.StartSubItem(b);
																																																UltimatesDataCatalogEntryContainer w = Read((UltimatesDataCatalogEntryContainer)null, b);
																																																ProtoReader.EndSubItem(n, b);
																																																v.Add(w);
																																								}
																																								while (b.TryReadFieldHeader(i));
																																								UltimatesDataCatalogEntryContainer[] x = k;
																																								int y;
																																								if (k == null)
																																								{
																																																y = 0;
																																								}
																																								else
																																								{
																																																y = x.Length;
																																								}
																																								int o = y;
																																								// Sized as old length plus new count, so an existing
																																								// array of 2 and 3 decoded entries yields 5, with
																																								// the old ones first.
																																								l = new UltimatesDataCatalogEntryContainer[y + m.Count];
																																								if (o != 0)
																																								{
																																																k.CopyTo(l, 0);
																																								}
																																								m.CopyTo(l, o);
																																								if (l != null)
																																								{
																																																a.UltimateEntries = l;
																																								}
																																}
																								}
																								else
																								{
																																if (a == null)
																																{
																																								a = new ChampionsCatalogContainer();
																																								ProtoReader.NoteObject(a, b);
																																}
																																int h = b.ReadInt32();
																																switch (h)
																																{
																																case 0:
																																								j = OperationResult.Nop;
																																								break;
																																case 1:
																																								j = OperationResult.Ok;
																																								break;
																																case 2:
																																								j = OperationResult.Error;
																																								break;
																																case 3:
																																								j = OperationResult.Warning;
																																								break;
																																default:
																																								b.ThrowEnumException(typeof(OperationResult), h);
																																								break;
																																}
																																a.OpResult = j;
																																continue;
																								}
																}
																else
																{
																								if (a == null)
																								{
																																a = new ChampionsCatalogContainer();
																																ProtoReader.NoteObject(a, b);
																								}
																								// Entries follow the same pattern: existing entries
																								// keep their positions and newly read ones go after
																								// them.
																								ChampionsCatalogEntryContainer[] e = a.Entries;
																								ChampionsCatalogEntryContainer[] f;
																								List<ChampionsCatalogEntryContainer> g = new List<ChampionsCatalogEntryContainer>();
																								int h = b.FieldNumber;
																								do
																								{
																																List<ChampionsCatalogEntryContainer> p = g;
																																SubItemToken i = ProtoReader.StartSubItem(b);
																																ChampionsCatalogEntryContainer q = Read((ChampionsCatalogEntryContainer)null, b);
																																ProtoReader.EndSubItem(i, b);
																																p.Add(q);
																								}
																								while (b.TryReadFieldHeader(h));
																								ChampionsCatalogEntryContainer[] r = e;
																								int s;
																								if (e == null)
																								{
																																s = 0;
																								}
																								else
																								{
																																s = r.Length;
																								}
																								int m;
																								m = s;
																								// For example, 1 existing entry plus 2 decoded ones
																								// produces a 3-slot array with the existing entry at
																								// index 0.
																								f = new ChampionsCatalogEntryContainer[s + g.Count];
																								if (m != 0)
																								{
																																e.CopyTo(f, 0);
																								}
																								g.CopyTo(f, m);
																								if (f != null)
																								{
																																a.Entries = f;
																								}
																								continue;
																}
								}
								else
								{
																if (a == null)
																{
																								a = new ChampionsCatalogContainer();
																								ProtoReader.NoteObject(a, b);
																}
																d = b.ReadString();
																if (d != null)
																{
																								a.DebugMessage = d;
																}
								}
			}
			if (a == null)
			{
								a = new ChampionsCatalogContainer();
								ProtoReader.NoteObject(a, b);
			}
			return a;
		}
		/// <summary>
		/// Writes the 22 properties of one catalog entry under field numbers 1 to 22, which follow
		/// the alphabetical order of the property names; every property except GraveLoot is omitted
		/// when it holds its default value.
		/// </summary>
		private static void Write(ChampionsCatalogEntryContainer a, ProtoWriter b)
		{
			string e = a.BigIcon;
			if (e != null)
			{
								ProtoWriter.WriteFieldHeader(1, WireType.String, b);
								ProtoWriter.WriteString(e, b);
			}
			string f = a.Class;
			if (f != null)
			{
								ProtoWriter.WriteFieldHeader(2, WireType.String, b);
								ProtoWriter.WriteString(f, b);
			}
			string g = a.DebugMessage;
			if (g != null)
			{
								ProtoWriter.WriteFieldHeader(3, WireType.String, b);
								ProtoWriter.WriteString(g, b);
			}
			string h = a.Description;
			if (h != null)
			{
								ProtoWriter.WriteFieldHeader(4, WireType.String, b);
								ProtoWriter.WriteString(h, b);
			}
			float i = a.Energy;
			// The test uses float equality, so -0f counts as zero and is not written, while NaN is
			// unequal to zero and is written.
			if (i != 0f)
			{
								// Floats use the Fixed32 wire type, four bytes each, whatever
								// their magnitude.
								ProtoWriter.WriteFieldHeader(5, WireType.Fixed32, b);
								ProtoWriter.WriteSingle(i, b);
			}
			float j = a.EnergyBurnSpeed;
			if (j != 0f)
			{
								ProtoWriter.WriteFieldHeader(6, WireType.Fixed32, b);
								ProtoWriter.WriteSingle(j, b);
			}
			float k = a.EnergyRestoreSpeed;
			if (k != 0f)
			{
								ProtoWriter.WriteFieldHeader(7, WireType.Fixed32, b);
								ProtoWriter.WriteSingle(k, b);
			}
			// GraveLoot is written on every call, with no default check, so field 8 appears in
			// each entry record; no object is passed to StartSubItem here, unlike the item loops.
			GameResources l = a.GraveLoot;
			ProtoWriter.WriteFieldHeader(8, WireType.String, b);
			SubItemToken c = ProtoWriter.StartSubItem(null, b);
			Write(l, b);
			ProtoWriter.EndSubItem(c, b);
			float m = a.Health;
			if (m != 0f)
			{
															ProtoWriter.WriteFieldHeader(9, WireType.Fixed32, b);
															ProtoWriter.WriteSingle(m, b);
			}
			string n = a.Icon;
			if (n != null)
			{
								ProtoWriter.WriteFieldHeader(10, WireType.String, b);
								ProtoWriter.WriteString(n, b);
			}
			// An Id of 0 is not sent, so a reader sees no field 11 and leaves its own value in
			// place.
			int o = a.Id;
			if (o != 0)
			{
								ProtoWriter.WriteFieldHeader(11, WireType.Variant, b);
								ProtoWriter.WriteInt32(o, b);
			}
			int p = a.Level;
			if (p != 0)
			{
								ProtoWriter.WriteFieldHeader(12, WireType.Variant, b);
								ProtoWriter.WriteInt32(p, b);
			}
			float q = a.MinEnergyToRaid;
			if (q != 0f)
			{
								ProtoWriter.WriteFieldHeader(13, WireType.Fixed32, b);
								ProtoWriter.WriteSingle(q, b);
			}
			string r = a.Name;
			if (r != null)
			{
								ProtoWriter.WriteFieldHeader(14, WireType.String, b);
								ProtoWriter.WriteString(r, b);
			}
			int s = a.NextId;
			if (s != 0)
			{
								ProtoWriter.WriteFieldHeader(15, WireType.Variant, b);
								ProtoWriter.WriteInt32(s, b);
			}
			OperationResult t = a.OpResult;
			// Same enum chain as elsewhere: only Ok, Error and Warning reach the wire here, and
			// any unknown value throws.
			if (t != OperationResult.Nop)
			{
								ProtoWriter.WriteFieldHeader(16, WireType.Variant, b);
								OperationResult d = t;
								if (d == OperationResult.Nop)
								{
																ProtoWriter.WriteInt32((int)OperationResult.Nop, b);
								}
								else
								{
																if (d == OperationResult.Ok)
																{
																								ProtoWriter.WriteInt32((int)OperationResult.Ok, b);
																}
																else
																{
																								if (d == OperationResult.Error)
																								{
																																ProtoWriter.WriteInt32((int)OperationResult.Error, b);
																								}
																								else
																								{
																																if (d == OperationResult.Warning)
																																{
																																								ProtoWriter.WriteInt32((int)OperationResult.Warning, b);
																																}
																																else
																																{
																																								ProtoWriter.ThrowEnumException(b, d);
																																}
																								}
																}
								}
			}
			float u = a.PreparationPrice;
			if (u != 0f)
			{
								ProtoWriter.WriteFieldHeader(17, WireType.Fixed32, b);
								ProtoWriter.WriteSingle(u, b);
			}
			// A zero duration is skipped; any other value is written by BclHelpers as a nested
			// length-delimited message, which is why the header uses the String wire type and the
			// reader must decode it with the matching helper.
			TimeSpan v = a.PreparationTime;
			if (!v.Equals(TimeSpan.Zero))
			{
								ProtoWriter.WriteFieldHeader(18, WireType.String, b);
								BclHelpers.WriteTimeSpan(v, b);
			}
			string w = a.Type;
			if (w != null)
			{
								ProtoWriter.WriteFieldHeader(19, WireType.String, b);
								ProtoWriter.WriteString(w, b);
			}
			int x = a.UltimateId;
			if (x != 0)
			{
								ProtoWriter.WriteFieldHeader(20, WireType.Variant, b);
								ProtoWriter.WriteInt32(x, b);
			}
			float y = a.UpgradePrice;
			if (y != 0f)
			{
								ProtoWriter.WriteFieldHeader(21, WireType.Fixed32, b);
								ProtoWriter.WriteSingle(y, b);
			}
			// UpgradeTime uses the same TimeSpan encoding as PreparationTime, under field 22.
			TimeSpan z = a.UpgradeTime;
			if (!z.Equals(TimeSpan.Zero))
			{
								ProtoWriter.WriteFieldHeader(22, WireType.String, b);
								BclHelpers.WriteTimeSpan(z, b);
			}
		}
}
