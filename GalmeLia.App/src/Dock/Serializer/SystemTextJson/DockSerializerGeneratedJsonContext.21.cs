/*
 * Describes TennisTradesPanel to System.Text.Json so that panels of this type can be written to
 * JSON and read back. A static method builds one JsonPropertyInfo per property. Each one holds a
 * key name, a typed getter and setter that cast the boxed instance to the declaring type, an
 * ignore rule, and a lazy reflection lookup for the property's attributes. The context runs in
 * metadata mode, so the library's own converters walk this list and call the delegates for every
 * read and write. Entries are ordered from the panel's own member, then Tool, then DockableBase,
 * and output keys follow that order.
 */
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Text.Json.Serialization.Metadata;

namespace Dock.Serializer.SystemTextJson;

// Metadata mode means the context only describes types and has no serialization fast path, so
// every serialize and deserialize call goes through the library converters using the delegates
// built below. Each JsonSerializable line registers a root type. The interface roots IDockable and
// IDockWindow, the two IList roots and object are what let properties declared with those types be
// resolved through this context.
[JsonSourceGenerationOptions(
    GenerationMode = JsonSourceGenerationMode.Metadata)]
[JsonSerializable(typeof(Dock.Model.Controls.IDocumentTemplate))]
[JsonSerializable(typeof(Dock.Model.Controls.IRootDock))]
[JsonSerializable(typeof(Dock.Model.Controls.IToolTemplate))]
[JsonSerializable(typeof(Dock.Model.Core.IDock))]
[JsonSerializable(typeof(Dock.Model.Core.IDockWindow))]
[JsonSerializable(typeof(Dock.Model.Core.IDockable))]
[JsonSerializable(typeof(GalmeLia.App.Docks.Layout.DocksDockWindow))]
[JsonSerializable(typeof(GalmeLia.App.Docks.Layout.DocksDocumentDock))]
[JsonSerializable(typeof(GalmeLia.App.Docks.Layout.DocksProportionalDock))]
[JsonSerializable(typeof(GalmeLia.App.Docks.Layout.DocksRootDock))]
[JsonSerializable(typeof(GalmeLia.App.Docks.Layout.DocksSplitter))]
[JsonSerializable(typeof(GalmeLia.App.Docks.Layout.DocksToolDock))]
[JsonSerializable(typeof(GalmeLia.App.Docks.Panels.ChartPanel))]
[JsonSerializable(typeof(GalmeLia.App.Docks.Panels.EventsPanel))]
[JsonSerializable(typeof(GalmeLia.App.Docks.Panels.LogPanel))]
[JsonSerializable(typeof(GalmeLia.App.Docks.Panels.OrdersPanel))]
[JsonSerializable(typeof(GalmeLia.App.Docks.Panels.PropertiesPanel))]
[JsonSerializable(typeof(GalmeLia.App.Docks.Panels.ScannerPanel))]
[JsonSerializable(typeof(GalmeLia.App.Docks.Panels.TasksPanel))]
[JsonSerializable(typeof(GalmeLia.App.Docks.Panels.WorkersPanel))]
[JsonSerializable(typeof(GalmeLia.App.Windows.LadderWindows.Panels.LadderBoardPanel))]
[JsonSerializable(typeof(GalmeLia.App.Windows.LadderWindows.Panels.LadderChartPanel))]
[JsonSerializable(typeof(GalmeLia.App.Windows.LadderWindows.Panels.LadderMarketPanel))]
[JsonSerializable(typeof(GalmeLia.App.Windows.TennisWindows.Panels.TennisActionsPanel))]
[JsonSerializable(typeof(GalmeLia.App.Windows.TennisWindows.Panels.TennisBotPanel))]
[JsonSerializable(typeof(GalmeLia.App.Windows.TennisWindows.Panels.TennisChartPanel))]
[JsonSerializable(typeof(GalmeLia.App.Windows.TennisWindows.Panels.TennisLadderPanel))]
[JsonSerializable(typeof(GalmeLia.App.Windows.TennisWindows.Panels.TennisOrdersPanel))]
[JsonSerializable(typeof(GalmeLia.App.Windows.TennisWindows.Panels.TennisPointsPanel))]
[JsonSerializable(typeof(GalmeLia.App.Windows.TennisWindows.Panels.TennisScorePanel))]
[JsonSerializable(typeof(GalmeLia.App.Windows.TennisWindows.Panels.TennisTradesPanel))]
[JsonSerializable(typeof(System.Collections.Generic.IList<Dock.Model.Core.IDockWindow>))]
[JsonSerializable(typeof(System.Collections.Generic.IList<Dock.Model.Core.IDockable>))]
[JsonSerializable(typeof(object))]
[global::System.CodeDom.Compiler.GeneratedCode("System.Text.Json.SourceGeneration", "10.0.15.3008")]
internal sealed partial class DockSerializerGeneratedJsonContext : JsonSerializerContext, IJsonTypeInfoResolver
{
    // Builds the 44 property descriptors for TennisTradesPanel against the given options. Each
    // descriptor takes its naming policy, converters and number handling from those options,
    // because each is created through CreatePropertyInfo with them. Entry 0 is the panel's own
    // Model, entries 1 to 6 are declared on Tool, and entries 7 to 43 are declared on
    // DockableBase.
    private static JsonPropertyInfo[] TennisTradesPanelPropInit(JsonSerializerOptions options)
    {
        // The length must equal the number of entries filled below: 1 on the panel, 6 on Tool and
        // 37 on DockableBase give 44. Adding a descriptor without growing the array throws
        // IndexOutOfRangeException, and growing it without filling the new slot leaves a null
        // entry in the returned list.
        var properties = new JsonPropertyInfo[44];

        // Model is typed as object and marked JsonIgnoreCondition.Always, so it is never written.
        // A Model key in input JSON is handled like any unknown key instead of being assigned,
        // which is why Getter and Setter can stay null without failing at run time.
        var info0 = new JsonPropertyInfoValues<object>
        {
            IsProperty = true,
            IsPublic = true,
            IsVirtual = false,
            DeclaringType = typeof(global::GalmeLia.App.Windows.TennisWindows.Panels.TennisTradesPanel),
            Converter = null,
            Getter = null,
            Setter = null,
            IgnoreCondition = JsonIgnoreCondition.Always,
            HasJsonInclude = false,
            IsExtensionData = false,
            NumberHandling = null,
            PropertyName = "Model",
            JsonPropertyName = null,
            AttributeProviderFactory = static () => null,
        };

        // Even an always-ignored entry takes a slot, which keeps the index of every later entry
        // fixed. Its AttributeProviderFactory returns null, so no custom attributes are reported
        // for Model.
        properties[0] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo(options, info0);

        // MdiBounds is a DockRect, which is a value type, as typeof(DockRect?) in entry 32
        // requires. A JSON null under this key therefore cannot be assigned and fails the read,
        // while the nullable PinnedBounds in entry 32 accepts null.
        var info1 = new JsonPropertyInfoValues<global::Dock.Model.Core.DockRect>
        {
            // DeclaringType is Tool, not TennisTradesPanel. The getter and setter cast the boxed
            // panel to Tool, the type that declares MdiBounds, and the reflection lookup in
            // AttributeProviderFactory searches Tool for the same reason.
            IsProperty = true,
            IsPublic = true,
            IsVirtual = false,
            DeclaringType = typeof(global::Dock.Model.Mvvm.Controls.Tool),
            Converter = null,
            Getter = static (obj) => ((global::Dock.Model.Mvvm.Controls.Tool)obj).MdiBounds,
            Setter = static (obj, value) => ((global::Dock.Model.Mvvm.Controls.Tool)obj).MdiBounds = value,
            IgnoreCondition = null,
            HasJsonInclude = false,
            IsExtensionData = false,
            NumberHandling = null,
            PropertyName = "MdiBounds",
            JsonPropertyName = null,
            AttributeProviderFactory = static () => typeof(global::Dock.Model.Mvvm.Controls.Tool).GetProperty("MdiBounds", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic, null, typeof(global::Dock.Model.Core.DockRect), global::System.Array.Empty<global::System.Type>(), null),
        };

        // On read, the setter runs only when an MdiBounds key is present. An absent key leaves
        // whatever value the panel held after construction, so JSON without this key still loads.
        properties[1] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo(options, info1);

        // Converter is null, so the converter for MdiWindowState is taken from the options when
        // this descriptor is first used. A converter added to the options for that type changes
        // how MdiState is written and read here too.
        var info2 = new JsonPropertyInfoValues<global::Dock.Model.Core.MdiWindowState>
        {
            // IgnoreCondition null leaves the options' DefaultIgnoreCondition in charge of this
            // entry. Under WhenWritingDefault, for example, MdiState is left out of the output
            // whenever it holds the default value of its type.
            IsProperty = true,
            IsPublic = true,
            IsVirtual = false,
            DeclaringType = typeof(global::Dock.Model.Mvvm.Controls.Tool),
            Converter = null,
            Getter = static (obj) => ((global::Dock.Model.Mvvm.Controls.Tool)obj).MdiState,
            Setter = static (obj, value) => ((global::Dock.Model.Mvvm.Controls.Tool)obj).MdiState = value,
            IgnoreCondition = null,
            HasJsonInclude = false,
            IsExtensionData = false,
            NumberHandling = null,
            PropertyName = "MdiState",
            JsonPropertyName = null,
            AttributeProviderFactory = static () => typeof(global::Dock.Model.Mvvm.Controls.Tool).GetProperty("MdiState", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic, null, typeof(global::Dock.Model.Core.MdiWindowState), global::System.Array.Empty<global::System.Type>(), null),
        };

        // The slots 0 through 43 are filled in strictly ascending order, one per info object, so
        // this is the third of the 44 entries.
        properties[2] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo(options, info2);

        // MdiZIndex is an int, and NumberHandling null means the options decide how it is read. By
        // default only a JSON number is accepted, so a quoted value such as "3" is rejected unless
        // the options allow reading numbers from strings.
        var info3 = new JsonPropertyInfoValues<int>
        {
            IsProperty = true,
            IsPublic = true,
            IsVirtual = false,
            DeclaringType = typeof(global::Dock.Model.Mvvm.Controls.Tool),
            Converter = null,
            Getter = static (obj) => ((global::Dock.Model.Mvvm.Controls.Tool)obj).MdiZIndex,
            Setter = static (obj, value) => ((global::Dock.Model.Mvvm.Controls.Tool)obj).MdiZIndex = value,
            IgnoreCondition = null,
            HasJsonInclude = false,
            IsExtensionData = false,
            NumberHandling = null,
            PropertyName = "MdiZIndex",
            JsonPropertyName = null,
            AttributeProviderFactory = static () => typeof(global::Dock.Model.Mvvm.Controls.Tool).GetProperty("MdiZIndex", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic, null, typeof(int), global::System.Array.Empty<global::System.Type>(), null),
        };

        // The key is taken from PropertyName because JsonPropertyName is null. With no naming
        // policy it stays MdiZIndex, and with the camel-case policy it becomes mdiZIndex; the same
        // rule applies to every entry in this method.
        properties[3] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo(options, info3);

        // bool accepts only JSON true or false. A null or a number under IsOpen fails the read,
        // because bool is a non-nullable value type and no converter is set here to translate
        // other forms.
        var info4 = new JsonPropertyInfoValues<bool>
        {
            IsProperty = true,
            IsPublic = true,
            IsVirtual = false,
            DeclaringType = typeof(global::Dock.Model.Mvvm.Controls.Tool),
            Converter = null,
            Getter = static (obj) => ((global::Dock.Model.Mvvm.Controls.Tool)obj).IsOpen,
            Setter = static (obj, value) => ((global::Dock.Model.Mvvm.Controls.Tool)obj).IsOpen = value,
            IgnoreCondition = null,
            HasJsonInclude = false,
            IsExtensionData = false,
            NumberHandling = null,
            PropertyName = "IsOpen",
            JsonPropertyName = null,
            AttributeProviderFactory = static () => typeof(global::Dock.Model.Mvvm.Controls.Tool).GetProperty("IsOpen", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic, null, typeof(bool), global::System.Array.Empty<global::System.Type>(), null),
        };

        // Key matching on read is case-sensitive by default, so a key spelled isopen is treated as
        // unknown and IsOpen keeps its constructed value, unless the options set
        // PropertyNameCaseInsensitive.
        properties[4] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo(options, info4);

        // IsActive is declared on Tool rather than on DockableBase, like IsOpen and IsSelected.
        // That is why it sits in the Tool group of entries 1 to 6 and is cast to Tool.
        var info5 = new JsonPropertyInfoValues<bool>
        {
            IsProperty = true,
            IsPublic = true,
            IsVirtual = false,
            DeclaringType = typeof(global::Dock.Model.Mvvm.Controls.Tool),
            Converter = null,
            Getter = static (obj) => ((global::Dock.Model.Mvvm.Controls.Tool)obj).IsActive,
            Setter = static (obj, value) => ((global::Dock.Model.Mvvm.Controls.Tool)obj).IsActive = value,
            IgnoreCondition = null,
            HasJsonInclude = false,
            IsExtensionData = false,
            NumberHandling = null,
            PropertyName = "IsActive",
            JsonPropertyName = null,
            AttributeProviderFactory = static () => typeof(global::Dock.Model.Mvvm.Controls.Tool).GetProperty("IsActive", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic, null, typeof(bool), global::System.Array.Empty<global::System.Type>(), null),
        };

        // When reading, setters run in the order keys appear in the JSON, not in this array's
        // order. A setter whose effect depends on another property sees only the values assigned
        // before it.
        properties[5] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo(options, info5);

        // IsSelected closes the Tool group. From entry 7 onward every descriptor is declared on
        // DockableBase and casts the instance to DockableBase.
        var info6 = new JsonPropertyInfoValues<bool>
        {
            IsProperty = true,
            IsPublic = true,
            IsVirtual = false,
            DeclaringType = typeof(global::Dock.Model.Mvvm.Controls.Tool),
            Converter = null,
            Getter = static (obj) => ((global::Dock.Model.Mvvm.Controls.Tool)obj).IsSelected,
            Setter = static (obj, value) => ((global::Dock.Model.Mvvm.Controls.Tool)obj).IsSelected = value,
            IgnoreCondition = null,
            HasJsonInclude = false,
            IsExtensionData = false,
            NumberHandling = null,
            PropertyName = "IsSelected",
            JsonPropertyName = null,
            AttributeProviderFactory = static () => typeof(global::Dock.Model.Mvvm.Controls.Tool).GetProperty("IsSelected", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic, null, typeof(bool), global::System.Array.Empty<global::System.Type>(), null),
        };

        // This is entry 6. Another Tool member would go in at 7, shift every DockableBase index by
        // one and require the array length to become 45.
        properties[6] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo(options, info6);

        // Id is a string declared on DockableBase. It is one of only two entries here whose
        // nullability is narrowed after creation.
        var info7 = new JsonPropertyInfoValues<string>
        {
            IsProperty = true,
            IsPublic = true,
            IsVirtual = false,
            DeclaringType = typeof(global::Dock.Model.Mvvm.Core.DockableBase),
            Converter = null,
            Getter = static (obj) => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).Id,
            Setter = static (obj, value) => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).Id = value,
            IgnoreCondition = null,
            HasJsonInclude = false,
            IsExtensionData = false,
            NumberHandling = null,
            PropertyName = "Id",
            JsonPropertyName = null,
            AttributeProviderFactory = static () => typeof(global::Dock.Model.Mvvm.Core.DockableBase).GetProperty("Id", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic, null, typeof(string), global::System.Array.Empty<global::System.Type>(), null),
        };

        // CreatePropertyInfo binds the descriptor to these options. The two flags below change the
        // returned object, so they have to be set before the type metadata is first used and
        // becomes read-only.
        properties[7] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo(options, info7);
        // IsGetNullable false matters only when the options enable RespectNullableAnnotations. In
        // that case, writing a panel whose Id is null throws a JsonException instead of emitting
        // null; with the option off, the flag has no effect.
        properties[7].IsGetNullable = false;
        // IsSetNullable false makes "Id": null in the input throw a JsonException under
        // RespectNullableAnnotations. A missing Id key is not a null value, so this flag does not
        // catch it and Id keeps its constructed value.
        properties[7].IsSetNullable = false;

        // Title gets the same non-nullable treatment as Id right after it is created. Other
        // strings such as DockGroup and SelectorTitle, in entries 39 and 43, get no such flags.
        var info8 = new JsonPropertyInfoValues<string>
        {
            IsProperty = true,
            IsPublic = true,
            IsVirtual = false,
            DeclaringType = typeof(global::Dock.Model.Mvvm.Core.DockableBase),
            Converter = null,
            Getter = static (obj) => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).Title,
            Setter = static (obj, value) => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).Title = value,
            IgnoreCondition = null,
            HasJsonInclude = false,
            IsExtensionData = false,
            NumberHandling = null,
            PropertyName = "Title",
            JsonPropertyName = null,
            AttributeProviderFactory = static () => typeof(global::Dock.Model.Mvvm.Core.DockableBase).GetProperty("Title", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic, null, typeof(string), global::System.Array.Empty<global::System.Type>(), null),
        };

        // Entry 8; its flags are set in the same order as Id's, getter side first and then setter
        // side.
        properties[8] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo(options, info8);
        // Under RespectNullableAnnotations, serializing a panel with a null Title throws rather
        // than writing "Title": null.
        properties[8].IsGetNullable = false;
        // Reading "Title": null likewise throws under that option, so JSON holding an explicit
        // null title cannot be loaded while the option is on.
        properties[8].IsSetNullable = false;

        // Context is declared as object. On write, the library uses the runtime type of the value.
        // On read, it produces a JsonElement by default rather than the original type, because
        // object names no concrete type to build.
        var info9 = new JsonPropertyInfoValues<object>
        {
            IsProperty = true,
            IsPublic = true,
            IsVirtual = false,
            DeclaringType = typeof(global::Dock.Model.Mvvm.Core.DockableBase),
            Converter = null,
            Getter = static (obj) => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).Context,
            Setter = static (obj, value) => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).Context = value,
            IgnoreCondition = null,
            HasJsonInclude = false,
            IsExtensionData = false,
            NumberHandling = null,
            PropertyName = "Context",
            JsonPropertyName = null,
            AttributeProviderFactory = static () => typeof(global::Dock.Model.Mvvm.Core.DockableBase).GetProperty("Context", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic, null, typeof(object), global::System.Array.Empty<global::System.Type>(), null),
        };

        // The object root in the JsonSerializable list is what lets this context describe Context.
        // The runtime type of a non-null value must also be resolvable by the options' type info
        // resolver, or the write throws.
        properties[9] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo(options, info9);

        // Owner is typed as the IDockable interface. Unless polymorphism is configured for
        // IDockable, its value is written and read through the IDockable metadata, a registered
        // root, and not through the metadata of the object's concrete class.
        var info10 = new JsonPropertyInfoValues<global::Dock.Model.Core.IDockable>
        {
            // The setter assigns whatever the IDockable converter returns. That includes null for
            // a JSON null, since an interface type is a reference type and no nullability flags
            // are set on this entry.
            IsProperty = true,
            IsPublic = true,
            IsVirtual = false,
            DeclaringType = typeof(global::Dock.Model.Mvvm.Core.DockableBase),
            Converter = null,
            Getter = static (obj) => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).Owner,
            Setter = static (obj, value) => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).Owner = value,
            IgnoreCondition = null,
            HasJsonInclude = false,
            IsExtensionData = false,
            NumberHandling = null,
            PropertyName = "Owner",
            JsonPropertyName = null,
            AttributeProviderFactory = static () => typeof(global::Dock.Model.Mvvm.Core.DockableBase).GetProperty("Owner", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic, null, typeof(global::Dock.Model.Core.IDockable), global::System.Array.Empty<global::System.Type>(), null),
        };

        // Owner and OriginalOwner are adjacent entries with the same declared type, so both follow
        // the same reading and writing rules.
        properties[10] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo(options, info10);

        // OriginalOwner is a second IDockable reference on DockableBase, with its own getter,
        // setter and output key.
        var info11 = new JsonPropertyInfoValues<global::Dock.Model.Core.IDockable>
        {
            // Nothing in this descriptor ties OriginalOwner to Owner. Each key is read and
            // assigned on its own, and either one may appear in the JSON while the other is
            // absent.
            IsProperty = true,
            IsPublic = true,
            IsVirtual = false,
            DeclaringType = typeof(global::Dock.Model.Mvvm.Core.DockableBase),
            Converter = null,
            Getter = static (obj) => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).OriginalOwner,
            Setter = static (obj, value) => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).OriginalOwner = value,
            IgnoreCondition = null,
            HasJsonInclude = false,
            IsExtensionData = false,
            NumberHandling = null,
            PropertyName = "OriginalOwner",
            JsonPropertyName = null,
            AttributeProviderFactory = static () => typeof(global::Dock.Model.Mvvm.Core.DockableBase).GetProperty("OriginalOwner", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic, null, typeof(global::Dock.Model.Core.IDockable), global::System.Array.Empty<global::System.Type>(), null),
        };

        // With IgnoreCondition null and the library's default of never ignoring, a null
        // OriginalOwner is still written, as an explicit null value.
        properties[11] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo(options, info11);

        // Factory is typed as the IFactory interface. With Converter null, it is handled by
        // whatever metadata the options resolve for that declared type.
        var info12 = new JsonPropertyInfoValues<global::Dock.Model.Core.IFactory>
        {
            // On read, the setter replaces the panel's Factory with the deserialized value, or
            // with null when the JSON holds null.
            IsProperty = true,
            IsPublic = true,
            IsVirtual = false,
            DeclaringType = typeof(global::Dock.Model.Mvvm.Core.DockableBase),
            Converter = null,
            Getter = static (obj) => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).Factory,
            Setter = static (obj, value) => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).Factory = value,
            IgnoreCondition = null,
            HasJsonInclude = false,
            IsExtensionData = false,
            NumberHandling = null,
            PropertyName = "Factory",
            JsonPropertyName = null,
            AttributeProviderFactory = static () => typeof(global::Dock.Model.Mvvm.Core.DockableBase).GetProperty("Factory", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic, null, typeof(global::Dock.Model.Core.IFactory), global::System.Array.Empty<global::System.Type>(), null),
        };

        // The DockableBase group that began at entry 7 continues without gaps through entry 43, so
        // each index here equals the info number.
        properties[12] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo(options, info12);

        // IsEmpty is written from the live getter. On read, a missing IsEmpty key leaves the value
        // set during construction, so JSON written without it still loads with that default.
        var info13 = new JsonPropertyInfoValues<bool>
        {
            IsProperty = true,
            IsPublic = true,
            IsVirtual = false,
            DeclaringType = typeof(global::Dock.Model.Mvvm.Core.DockableBase),
            Converter = null,
            Getter = static (obj) => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).IsEmpty,
            Setter = static (obj, value) => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).IsEmpty = value,
            IgnoreCondition = null,
            HasJsonInclude = false,
            IsExtensionData = false,
            NumberHandling = null,
            PropertyName = "IsEmpty",
            JsonPropertyName = null,
            AttributeProviderFactory = static () => typeof(global::Dock.Model.Mvvm.Core.DockableBase).GetProperty("IsEmpty", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic, null, typeof(bool), global::System.Array.Empty<global::System.Type>(), null),
        };

        // Each bool entry from here on follows the same rule as IsOpen: only true or false is
        // accepted on read.
        properties[13] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo(options, info13);

        // IsCollapsable is an independent flag. It is read and assigned by itself, with no check
        // against Proportion or CollapsedProportion at this layer.
        var info14 = new JsonPropertyInfoValues<bool>
        {
            IsProperty = true,
            IsPublic = true,
            IsVirtual = false,
            DeclaringType = typeof(global::Dock.Model.Mvvm.Core.DockableBase),
            Converter = null,
            Getter = static (obj) => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).IsCollapsable,
            Setter = static (obj, value) => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).IsCollapsable = value,
            IgnoreCondition = null,
            HasJsonInclude = false,
            IsExtensionData = false,
            NumberHandling = null,
            PropertyName = "IsCollapsable",
            JsonPropertyName = null,
            AttributeProviderFactory = static () => typeof(global::Dock.Model.Mvvm.Core.DockableBase).GetProperty("IsCollapsable", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic, null, typeof(bool), global::System.Array.Empty<global::System.Type>(), null),
        };

        properties[14] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo(options, info14);

        // Proportion is a double with NumberHandling null. Under default options, writing NaN or
        // an infinity throws, so the options must allow named floating-point literals to
        // round-trip such values.
        var info15 = new JsonPropertyInfoValues<double>
        {
            IsProperty = true,
            IsPublic = true,
            IsVirtual = false,
            DeclaringType = typeof(global::Dock.Model.Mvvm.Core.DockableBase),
            Converter = null,
            Getter = static (obj) => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).Proportion,
            Setter = static (obj, value) => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).Proportion = value,
            IgnoreCondition = null,
            HasJsonInclude = false,
            IsExtensionData = false,
            NumberHandling = null,
            PropertyName = "Proportion",
            JsonPropertyName = null,
            AttributeProviderFactory = static () => typeof(global::Dock.Model.Mvvm.Core.DockableBase).GetProperty("Proportion", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic, null, typeof(double), global::System.Array.Empty<global::System.Type>(), null),
        };

        // With AllowNamedFloatingPointLiterals, a NaN Proportion is written as the string "NaN"
        // and read back as double.NaN, while an ordinary value such as 0.25 is written as the
        // number 0.25.
        properties[15] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo(options, info15);

        // Dock is typed DockMode. Because Converter is null, its JSON form depends entirely on the
        // converter the options hold for DockMode.
        var info16 = new JsonPropertyInfoValues<global::Dock.Model.Core.DockMode>
        {
            // The getter reads the DockableBase member named Dock. Its key is "Dock" with no
            // naming policy and "dock" under camel case.
            IsProperty = true,
            IsPublic = true,
            IsVirtual = false,
            DeclaringType = typeof(global::Dock.Model.Mvvm.Core.DockableBase),
            Converter = null,
            Getter = static (obj) => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).Dock,
            Setter = static (obj, value) => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).Dock = value,
            IgnoreCondition = null,
            HasJsonInclude = false,
            IsExtensionData = false,
            NumberHandling = null,
            PropertyName = "Dock",
            JsonPropertyName = null,
            AttributeProviderFactory = static () => typeof(global::Dock.Model.Mvvm.Core.DockableBase).GetProperty("Dock", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic, null, typeof(global::Dock.Model.Core.DockMode), global::System.Array.Empty<global::System.Type>(), null),
        };

        // Entry 16; the options' naming policy is applied to "Dock" when this descriptor is
        // created, not on every write.
        properties[16] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo(options, info16);

        // DockingState is typed DockingWindowState. Its representation comes from the converter
        // the options hold for that type, because none is set here.
        var info17 = new JsonPropertyInfoValues<global::Dock.Model.Core.DockingWindowState>
        {
            // IgnoreCondition null leaves DockingState under the options' default ignore rule,
            // like every entry in this method except Model.
            IsProperty = true,
            IsPublic = true,
            IsVirtual = false,
            DeclaringType = typeof(global::Dock.Model.Mvvm.Core.DockableBase),
            Converter = null,
            Getter = static (obj) => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).DockingState,
            Setter = static (obj, value) => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).DockingState = value,
            IgnoreCondition = null,
            HasJsonInclude = false,
            IsExtensionData = false,
            NumberHandling = null,
            PropertyName = "DockingState",
            JsonPropertyName = null,
            AttributeProviderFactory = static () => typeof(global::Dock.Model.Mvvm.Core.DockableBase).GetProperty("DockingState", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic, null, typeof(global::Dock.Model.Core.DockingWindowState), global::System.Array.Empty<global::System.Type>(), null),
        };

        // Entry 17; removing DockingState would shift every later index down by one and require
        // the array length to drop to 43.
        properties[17] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo(options, info17);

        // Column is a plain int. A value outside the Int32 range, such as 3000000000, or a
        // fractional number like 1.5 fails the read with a JsonException.
        var info18 = new JsonPropertyInfoValues<int>
        {
            IsProperty = true,
            IsPublic = true,
            IsVirtual = false,
            DeclaringType = typeof(global::Dock.Model.Mvvm.Core.DockableBase),
            Converter = null,
            Getter = static (obj) => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).Column,
            Setter = static (obj, value) => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).Column = value,
            IgnoreCondition = null,
            HasJsonInclude = false,
            IsExtensionData = false,
            NumberHandling = null,
            PropertyName = "Column",
            JsonPropertyName = null,
            AttributeProviderFactory = static () => typeof(global::Dock.Model.Mvvm.Core.DockableBase).GetProperty("Column", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic, null, typeof(int), global::System.Array.Empty<global::System.Type>(), null),
        };

        // Entry 18; Column, Row, ColumnSpan and RowSpan occupy four consecutive slots, from 18 to
        // 21.
        properties[18] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo(options, info18);

        // Row is read and written independently of Column. No relation between them is checked
        // here, so any pair of ints is accepted.
        var info19 = new JsonPropertyInfoValues<int>
        {
            IsProperty = true,
            IsPublic = true,
            IsVirtual = false,
            DeclaringType = typeof(global::Dock.Model.Mvvm.Core.DockableBase),
            Converter = null,
            Getter = static (obj) => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).Row,
            Setter = static (obj, value) => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).Row = value,
            IgnoreCondition = null,
            HasJsonInclude = false,
            IsExtensionData = false,
            NumberHandling = null,
            PropertyName = "Row",
            JsonPropertyName = null,
            AttributeProviderFactory = static () => typeof(global::Dock.Model.Mvvm.Core.DockableBase).GetProperty("Row", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic, null, typeof(int), global::System.Array.Empty<global::System.Type>(), null),
        };

        // Without a naming policy the key is exactly Row; reading a lowercase row key needs
        // PropertyNameCaseInsensitive.
        properties[19] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo(options, info19);

        // ColumnSpan accepts any int, including 0 or -1. This layer performs no range check, so
        // whatever the DockableBase setter does with such values is what happens.
        var info20 = new JsonPropertyInfoValues<int>
        {
            IsProperty = true,
            IsPublic = true,
            IsVirtual = false,
            DeclaringType = typeof(global::Dock.Model.Mvvm.Core.DockableBase),
            Converter = null,
            Getter = static (obj) => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).ColumnSpan,
            Setter = static (obj, value) => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).ColumnSpan = value,
            IgnoreCondition = null,
            HasJsonInclude = false,
            IsExtensionData = false,
            NumberHandling = null,
            PropertyName = "ColumnSpan",
            JsonPropertyName = null,
            AttributeProviderFactory = static () => typeof(global::Dock.Model.Mvvm.Core.DockableBase).GetProperty("ColumnSpan", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic, null, typeof(int), global::System.Array.Empty<global::System.Type>(), null),
        };

        // Entry 20; a quoted span such as "2" is rejected under default number handling, as for
        // MdiZIndex.
        properties[20] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo(options, info20);

        // RowSpan follows the same int rules as ColumnSpan and is assigned only when its key is
        // present in the input.
        var info21 = new JsonPropertyInfoValues<int>
        {
            IsProperty = true,
            IsPublic = true,
            IsVirtual = false,
            DeclaringType = typeof(global::Dock.Model.Mvvm.Core.DockableBase),
            Converter = null,
            Getter = static (obj) => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).RowSpan,
            Setter = static (obj, value) => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).RowSpan = value,
            IgnoreCondition = null,
            HasJsonInclude = false,
            IsExtensionData = false,
            NumberHandling = null,
            PropertyName = "RowSpan",
            JsonPropertyName = null,
            AttributeProviderFactory = static () => typeof(global::Dock.Model.Mvvm.Core.DockableBase).GetProperty("RowSpan", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic, null, typeof(int), global::System.Array.Empty<global::System.Type>(), null),
        };

        // Entry 21 closes the four grid ints.
        properties[21] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo(options, info21);

        // IsSharedSizeScope is a bool declared on DockableBase, read and written like the other
        // flags.
        var info22 = new JsonPropertyInfoValues<bool>
        {
            IsProperty = true,
            IsPublic = true,
            IsVirtual = false,
            DeclaringType = typeof(global::Dock.Model.Mvvm.Core.DockableBase),
            Converter = null,
            Getter = static (obj) => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).IsSharedSizeScope,
            Setter = static (obj, value) => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).IsSharedSizeScope = value,
            IgnoreCondition = null,
            HasJsonInclude = false,
            IsExtensionData = false,
            NumberHandling = null,
            PropertyName = "IsSharedSizeScope",
            JsonPropertyName = null,
            AttributeProviderFactory = static () => typeof(global::Dock.Model.Mvvm.Core.DockableBase).GetProperty("IsSharedSizeScope", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic, null, typeof(bool), global::System.Array.Empty<global::System.Type>(), null),
        };

        // Entry 22; a missing IsSharedSizeScope key leaves the constructed value unchanged.
        properties[22] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo(options, info22);

        // CollapsedProportion is a double with the same NaN and infinity rule as Proportion. Under
        // default options, writing either throws.
        var info23 = new JsonPropertyInfoValues<double>
        {
            IsProperty = true,
            IsPublic = true,
            IsVirtual = false,
            DeclaringType = typeof(global::Dock.Model.Mvvm.Core.DockableBase),
            Converter = null,
            Getter = static (obj) => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).CollapsedProportion,
            Setter = static (obj, value) => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).CollapsedProportion = value,
            IgnoreCondition = null,
            HasJsonInclude = false,
            IsExtensionData = false,
            NumberHandling = null,
            PropertyName = "CollapsedProportion",
            JsonPropertyName = null,
            AttributeProviderFactory = static () => typeof(global::Dock.Model.Mvvm.Core.DockableBase).GetProperty("CollapsedProportion", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic, null, typeof(double), global::System.Array.Empty<global::System.Type>(), null),
        };

        // Entry 23; the value is written with the default double formatting, as a JSON number,
        // when it is finite.
        properties[23] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo(options, info23);

        // MinWidth and MaxWidth are separate entries. Their setters run in the order the keys
        // appear in the input, so if MaxWidth comes first in the JSON, it is assigned before
        // MinWidth.
        var info24 = new JsonPropertyInfoValues<double>
        {
            IsProperty = true,
            IsPublic = true,
            IsVirtual = false,
            DeclaringType = typeof(global::Dock.Model.Mvvm.Core.DockableBase),
            Converter = null,
            Getter = static (obj) => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).MinWidth,
            Setter = static (obj, value) => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).MinWidth = value,
            IgnoreCondition = null,
            HasJsonInclude = false,
            IsExtensionData = false,
            NumberHandling = null,
            PropertyName = "MinWidth",
            JsonPropertyName = null,
            AttributeProviderFactory = static () => typeof(global::Dock.Model.Mvvm.Core.DockableBase).GetProperty("MinWidth", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic, null, typeof(double), global::System.Array.Empty<global::System.Type>(), null),
        };

        // Entry 24; no check here relates MinWidth to MaxWidth, so a pair where the minimum
        // exceeds the maximum is assigned as read.
        properties[24] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo(options, info24);

        // A MaxWidth holding double.PositiveInfinity can only be written when the options allow
        // named floating-point literals; otherwise serialization throws.
        var info25 = new JsonPropertyInfoValues<double>
        {
            IsProperty = true,
            IsPublic = true,
            IsVirtual = false,
            DeclaringType = typeof(global::Dock.Model.Mvvm.Core.DockableBase),
            Converter = null,
            Getter = static (obj) => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).MaxWidth,
            Setter = static (obj, value) => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).MaxWidth = value,
            IgnoreCondition = null,
            HasJsonInclude = false,
            IsExtensionData = false,
            NumberHandling = null,
            PropertyName = "MaxWidth",
            JsonPropertyName = null,
            AttributeProviderFactory = static () => typeof(global::Dock.Model.Mvvm.Core.DockableBase).GetProperty("MaxWidth", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic, null, typeof(double), global::System.Array.Empty<global::System.Type>(), null),
        };

        // Entry 25; with those literals allowed, the infinity is written as the string "Infinity"
        // and read back unchanged.
        properties[25] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo(options, info25);

        // MinHeight and MaxHeight repeat the width rules for the vertical axis, including the NaN
        // and infinity handling for doubles.
        var info26 = new JsonPropertyInfoValues<double>
        {
            IsProperty = true,
            IsPublic = true,
            IsVirtual = false,
            DeclaringType = typeof(global::Dock.Model.Mvvm.Core.DockableBase),
            Converter = null,
            Getter = static (obj) => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).MinHeight,
            Setter = static (obj, value) => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).MinHeight = value,
            IgnoreCondition = null,
            HasJsonInclude = false,
            IsExtensionData = false,
            NumberHandling = null,
            PropertyName = "MinHeight",
            JsonPropertyName = null,
            AttributeProviderFactory = static () => typeof(global::Dock.Model.Mvvm.Core.DockableBase).GetProperty("MinHeight", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic, null, typeof(double), global::System.Array.Empty<global::System.Type>(), null),
        };

        // Entry 26; a JSON null for MinHeight fails the read, because double is a non-nullable
        // value type.
        properties[26] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo(options, info26);

        // MaxHeight is written from the live getter, so the JSON records the value held at the
        // moment of serialization.
        var info27 = new JsonPropertyInfoValues<double>
        {
            IsProperty = true,
            IsPublic = true,
            IsVirtual = false,
            DeclaringType = typeof(global::Dock.Model.Mvvm.Core.DockableBase),
            Converter = null,
            Getter = static (obj) => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).MaxHeight,
            Setter = static (obj, value) => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).MaxHeight = value,
            IgnoreCondition = null,
            HasJsonInclude = false,
            IsExtensionData = false,
            NumberHandling = null,
            PropertyName = "MaxHeight",
            JsonPropertyName = null,
            AttributeProviderFactory = static () => typeof(global::Dock.Model.Mvvm.Core.DockableBase).GetProperty("MaxHeight", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic, null, typeof(double), global::System.Array.Empty<global::System.Type>(), null),
        };

        // Entry 27 ends the four size limits.
        properties[27] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo(options, info27);

        // CanClose is a bool from DockableBase. With default options it is always written, whether
        // true or false.
        var info28 = new JsonPropertyInfoValues<bool>
        {
            IsProperty = true,
            IsPublic = true,
            IsVirtual = false,
            DeclaringType = typeof(global::Dock.Model.Mvvm.Core.DockableBase),
            Converter = null,
            Getter = static (obj) => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).CanClose,
            Setter = static (obj, value) => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).CanClose = value,
            IgnoreCondition = null,
            HasJsonInclude = false,
            IsExtensionData = false,
            NumberHandling = null,
            PropertyName = "CanClose",
            JsonPropertyName = null,
            AttributeProviderFactory = static () => typeof(global::Dock.Model.Mvvm.Core.DockableBase).GetProperty("CanClose", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic, null, typeof(bool), global::System.Array.Empty<global::System.Type>(), null),
        };

        // Entry 28; the options' WhenWritingDefault would instead drop CanClose from the output
        // whenever it is false.
        properties[28] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo(options, info28);

        // CanPin is an independent bool. A missing key on read leaves its constructed value.
        var info29 = new JsonPropertyInfoValues<bool>
        {
            IsProperty = true,
            IsPublic = true,
            IsVirtual = false,
            DeclaringType = typeof(global::Dock.Model.Mvvm.Core.DockableBase),
            Converter = null,
            Getter = static (obj) => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).CanPin,
            Setter = static (obj, value) => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).CanPin = value,
            IgnoreCondition = null,
            HasJsonInclude = false,
            IsExtensionData = false,
            NumberHandling = null,
            PropertyName = "CanPin",
            JsonPropertyName = null,
            AttributeProviderFactory = static () => typeof(global::Dock.Model.Mvvm.Core.DockableBase).GetProperty("CanPin", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic, null, typeof(bool), global::System.Array.Empty<global::System.Type>(), null),
        };

        // Entry 29.
        properties[29] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo(options, info29);

        // KeepPinnedDockableVisible is a bool, read and written like CanPin with no link between
        // the two at this layer.
        var info30 = new JsonPropertyInfoValues<bool>
        {
            IsProperty = true,
            IsPublic = true,
            IsVirtual = false,
            DeclaringType = typeof(global::Dock.Model.Mvvm.Core.DockableBase),
            Converter = null,
            Getter = static (obj) => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).KeepPinnedDockableVisible,
            Setter = static (obj, value) => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).KeepPinnedDockableVisible = value,
            IgnoreCondition = null,
            HasJsonInclude = false,
            IsExtensionData = false,
            NumberHandling = null,
            PropertyName = "KeepPinnedDockableVisible",
            JsonPropertyName = null,
            AttributeProviderFactory = static () => typeof(global::Dock.Model.Mvvm.Core.DockableBase).GetProperty("KeepPinnedDockableVisible", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic, null, typeof(bool), global::System.Array.Empty<global::System.Type>(), null),
        };

        // Entry 30; the long key name is used as is, or camel-cased to keepPinnedDockableVisible
        // under that policy.
        properties[30] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo(options, info30);

        // PinnedDockDisplayModeOverride is a Nullable value type. A JSON null clears it to no
        // value, a missing key leaves the constructed value, and any other value goes through the
        // converter for PinnedDockDisplayMode.
        var info31 = new JsonPropertyInfoValues<global::Dock.Model.Core.PinnedDockDisplayMode?>
        {
            // The ? form in typeof yields Nullable<PinnedDockDisplayMode>, so the reflection
            // lookup in AttributeProviderFactory matches only a property whose return type is that
            // Nullable type.
            IsProperty = true,
            IsPublic = true,
            IsVirtual = false,
            DeclaringType = typeof(global::Dock.Model.Mvvm.Core.DockableBase),
            Converter = null,
            Getter = static (obj) => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).PinnedDockDisplayModeOverride,
            Setter = static (obj, value) => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).PinnedDockDisplayModeOverride = value,
            IgnoreCondition = null,
            HasJsonInclude = false,
            IsExtensionData = false,
            NumberHandling = null,
            PropertyName = "PinnedDockDisplayModeOverride",
            JsonPropertyName = null,
            AttributeProviderFactory = static () => typeof(global::Dock.Model.Mvvm.Core.DockableBase).GetProperty("PinnedDockDisplayModeOverride", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic, null, typeof(global::Dock.Model.Core.PinnedDockDisplayMode?), global::System.Array.Empty<global::System.Type>(), null),
        };

        // Entry 31; under WhenWritingNull, an override with no value is left out of the output.
        properties[31] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo(options, info31);

        // PinnedBounds, unlike MdiBounds in entry 1, is the Nullable form of DockRect.
        // "PinnedBounds": null is accepted and clears it, while MdiBounds rejects null.
        var info32 = new JsonPropertyInfoValues<global::Dock.Model.Core.DockRect?>
        {
            // IgnoreCondition null leaves the options in charge. Under WhenWritingNull, a
            // PinnedBounds with no value is left out of the output, and reading that JSON then
            // keeps the constructed value.
            IsProperty = true,
            IsPublic = true,
            IsVirtual = false,
            DeclaringType = typeof(global::Dock.Model.Mvvm.Core.DockableBase),
            Converter = null,
            Getter = static (obj) => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).PinnedBounds,
            Setter = static (obj, value) => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).PinnedBounds = value,
            IgnoreCondition = null,
            HasJsonInclude = false,
            IsExtensionData = false,
            NumberHandling = null,
            PropertyName = "PinnedBounds",
            JsonPropertyName = null,
            AttributeProviderFactory = static () => typeof(global::Dock.Model.Mvvm.Core.DockableBase).GetProperty("PinnedBounds", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic, null, typeof(global::Dock.Model.Core.DockRect?), global::System.Array.Empty<global::System.Type>(), null),
        };

        // Entry 32.
        properties[32] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo(options, info32);

        // CanFloat, CanDrag, CanDrop and CanDockAsDocument are four separate bools. Each is
        // assigned only when its own key is present.
        var info33 = new JsonPropertyInfoValues<bool>
        {
            IsProperty = true,
            IsPublic = true,
            IsVirtual = false,
            DeclaringType = typeof(global::Dock.Model.Mvvm.Core.DockableBase),
            Converter = null,
            Getter = static (obj) => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).CanFloat,
            Setter = static (obj, value) => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).CanFloat = value,
            IgnoreCondition = null,
            HasJsonInclude = false,
            IsExtensionData = false,
            NumberHandling = null,
            PropertyName = "CanFloat",
            JsonPropertyName = null,
            AttributeProviderFactory = static () => typeof(global::Dock.Model.Mvvm.Core.DockableBase).GetProperty("CanFloat", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic, null, typeof(bool), global::System.Array.Empty<global::System.Type>(), null),
        };

        // Entry 33.
        properties[33] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo(options, info33);

        // CanDrag is read and written independently of CanDrop; no combination of the two is
        // rejected here.
        var info34 = new JsonPropertyInfoValues<bool>
        {
            IsProperty = true,
            IsPublic = true,
            IsVirtual = false,
            DeclaringType = typeof(global::Dock.Model.Mvvm.Core.DockableBase),
            Converter = null,
            Getter = static (obj) => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).CanDrag,
            Setter = static (obj, value) => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).CanDrag = value,
            IgnoreCondition = null,
            HasJsonInclude = false,
            IsExtensionData = false,
            NumberHandling = null,
            PropertyName = "CanDrag",
            JsonPropertyName = null,
            AttributeProviderFactory = static () => typeof(global::Dock.Model.Mvvm.Core.DockableBase).GetProperty("CanDrag", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic, null, typeof(bool), global::System.Array.Empty<global::System.Type>(), null),
        };

        // Entry 34.
        properties[34] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo(options, info34);

        // CanDrop follows the same bool rules, so a string such as "true" in the input fails the
        // read.
        var info35 = new JsonPropertyInfoValues<bool>
        {
            IsProperty = true,
            IsPublic = true,
            IsVirtual = false,
            DeclaringType = typeof(global::Dock.Model.Mvvm.Core.DockableBase),
            Converter = null,
            Getter = static (obj) => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).CanDrop,
            Setter = static (obj, value) => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).CanDrop = value,
            IgnoreCondition = null,
            HasJsonInclude = false,
            IsExtensionData = false,
            NumberHandling = null,
            PropertyName = "CanDrop",
            JsonPropertyName = null,
            AttributeProviderFactory = static () => typeof(global::Dock.Model.Mvvm.Core.DockableBase).GetProperty("CanDrop", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic, null, typeof(bool), global::System.Array.Empty<global::System.Type>(), null),
        };

        // Entry 35.
        properties[35] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo(options, info35);

        // CanDockAsDocument is a bool declared on DockableBase and written with the other
        // capability flags in array order.
        var info36 = new JsonPropertyInfoValues<bool>
        {
            IsProperty = true,
            IsPublic = true,
            IsVirtual = false,
            DeclaringType = typeof(global::Dock.Model.Mvvm.Core.DockableBase),
            Converter = null,
            Getter = static (obj) => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).CanDockAsDocument,
            Setter = static (obj, value) => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).CanDockAsDocument = value,
            IgnoreCondition = null,
            HasJsonInclude = false,
            IsExtensionData = false,
            NumberHandling = null,
            PropertyName = "CanDockAsDocument",
            JsonPropertyName = null,
            AttributeProviderFactory = static () => typeof(global::Dock.Model.Mvvm.Core.DockableBase).GetProperty("CanDockAsDocument", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic, null, typeof(bool), global::System.Array.Empty<global::System.Type>(), null),
        };

        // Entry 36.
        properties[36] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo(options, info36);

        // DockCapabilityOverrides has a property and a type of the same name. With Converter null,
        // its nested content comes from whatever metadata the options resolve for that type, and
        // the setter assigns the whole deserialized value.
        var info37 = new JsonPropertyInfoValues<global::Dock.Model.Core.DockCapabilityOverrides>
        {
            // A JSON null here is passed to the setter only if the resolved converter for
            // DockCapabilityOverrides produces null, which depends on whether that type is a
            // reference type.
            IsProperty = true,
            IsPublic = true,
            IsVirtual = false,
            DeclaringType = typeof(global::Dock.Model.Mvvm.Core.DockableBase),
            Converter = null,
            Getter = static (obj) => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).DockCapabilityOverrides,
            Setter = static (obj, value) => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).DockCapabilityOverrides = value,
            IgnoreCondition = null,
            HasJsonInclude = false,
            IsExtensionData = false,
            NumberHandling = null,
            PropertyName = "DockCapabilityOverrides",
            JsonPropertyName = null,
            AttributeProviderFactory = static () => typeof(global::Dock.Model.Mvvm.Core.DockableBase).GetProperty("DockCapabilityOverrides", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic, null, typeof(global::Dock.Model.Core.DockCapabilityOverrides), global::System.Array.Empty<global::System.Type>(), null),
        };

        // Entry 37.
        properties[37] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo(options, info37);

        // IsModified is an ordinary bool entry. Its value in the JSON is whatever the getter
        // returned at write time.
        var info38 = new JsonPropertyInfoValues<bool>
        {
            IsProperty = true,
            IsPublic = true,
            IsVirtual = false,
            DeclaringType = typeof(global::Dock.Model.Mvvm.Core.DockableBase),
            Converter = null,
            Getter = static (obj) => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).IsModified,
            Setter = static (obj, value) => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).IsModified = value,
            IgnoreCondition = null,
            HasJsonInclude = false,
            IsExtensionData = false,
            NumberHandling = null,
            PropertyName = "IsModified",
            JsonPropertyName = null,
            AttributeProviderFactory = static () => typeof(global::Dock.Model.Mvvm.Core.DockableBase).GetProperty("IsModified", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic, null, typeof(bool), global::System.Array.Empty<global::System.Type>(), null),
        };

        // Entry 38.
        properties[38] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo(options, info38);

        // DockGroup is a string without the nullability flags given to Id and Title. A null value
        // is written and read as JSON null even under RespectNullableAnnotations.
        var info39 = new JsonPropertyInfoValues<string>
        {
            IsProperty = true,
            IsPublic = true,
            IsVirtual = false,
            DeclaringType = typeof(global::Dock.Model.Mvvm.Core.DockableBase),
            Converter = null,
            Getter = static (obj) => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).DockGroup,
            Setter = static (obj, value) => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).DockGroup = value,
            IgnoreCondition = null,
            HasJsonInclude = false,
            IsExtensionData = false,
            NumberHandling = null,
            PropertyName = "DockGroup",
            JsonPropertyName = null,
            AttributeProviderFactory = static () => typeof(global::Dock.Model.Mvvm.Core.DockableBase).GetProperty("DockGroup", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic, null, typeof(string), global::System.Array.Empty<global::System.Type>(), null),
        };

        // Entry 39.
        properties[39] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo(options, info39);

        // AllowedDockOperations is typed DockOperationMask. Its JSON form comes from the converter
        // the options hold for that type.
        var info40 = new JsonPropertyInfoValues<global::Dock.Model.Core.DockOperationMask>
        {
            // The descriptor is independent of AllowedDropOperations in entry 41, so the two masks
            // can hold different values after a read.
            IsProperty = true,
            IsPublic = true,
            IsVirtual = false,
            DeclaringType = typeof(global::Dock.Model.Mvvm.Core.DockableBase),
            Converter = null,
            Getter = static (obj) => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).AllowedDockOperations,
            Setter = static (obj, value) => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).AllowedDockOperations = value,
            IgnoreCondition = null,
            HasJsonInclude = false,
            IsExtensionData = false,
            NumberHandling = null,
            PropertyName = "AllowedDockOperations",
            JsonPropertyName = null,
            AttributeProviderFactory = static () => typeof(global::Dock.Model.Mvvm.Core.DockableBase).GetProperty("AllowedDockOperations", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic, null, typeof(global::Dock.Model.Core.DockOperationMask), global::System.Array.Empty<global::System.Type>(), null),
        };

        // Entry 40.
        properties[40] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo(options, info40);

        // AllowedDropOperations shares the DockOperationMask type, and therefore the same
        // converter, with entry 40.
        var info41 = new JsonPropertyInfoValues<global::Dock.Model.Core.DockOperationMask>
        {
            // Getter and setter cast to DockableBase, the declaring type, like every entry from 7
            // on.
            IsProperty = true,
            IsPublic = true,
            IsVirtual = false,
            DeclaringType = typeof(global::Dock.Model.Mvvm.Core.DockableBase),
            Converter = null,
            Getter = static (obj) => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).AllowedDropOperations,
            Setter = static (obj, value) => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).AllowedDropOperations = value,
            IgnoreCondition = null,
            HasJsonInclude = false,
            IsExtensionData = false,
            NumberHandling = null,
            PropertyName = "AllowedDropOperations",
            JsonPropertyName = null,
            AttributeProviderFactory = static () => typeof(global::Dock.Model.Mvvm.Core.DockableBase).GetProperty("AllowedDropOperations", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic, null, typeof(global::Dock.Model.Core.DockOperationMask), global::System.Array.Empty<global::System.Type>(), null),
        };

        // Entry 41.
        properties[41] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo(options, info41);

        // ShowInSelector is a bool. A missing key on read leaves its constructed value.
        var info42 = new JsonPropertyInfoValues<bool>
        {
            IsProperty = true,
            IsPublic = true,
            IsVirtual = false,
            DeclaringType = typeof(global::Dock.Model.Mvvm.Core.DockableBase),
            Converter = null,
            Getter = static (obj) => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).ShowInSelector,
            Setter = static (obj, value) => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).ShowInSelector = value,
            IgnoreCondition = null,
            HasJsonInclude = false,
            IsExtensionData = false,
            NumberHandling = null,
            PropertyName = "ShowInSelector",
            JsonPropertyName = null,
            AttributeProviderFactory = static () => typeof(global::Dock.Model.Mvvm.Core.DockableBase).GetProperty("ShowInSelector", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic, null, typeof(bool), global::System.Array.Empty<global::System.Type>(), null),
        };

        // Entry 42.
        properties[42] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo(options, info42);

        // SelectorTitle is a string without nullability flags, so a JSON null is assigned as null
        // even under RespectNullableAnnotations, unlike Title.
        var info43 = new JsonPropertyInfoValues<string>
        {
            IsProperty = true,
            IsPublic = true,
            IsVirtual = false,
            DeclaringType = typeof(global::Dock.Model.Mvvm.Core.DockableBase),
            Converter = null,
            Getter = static (obj) => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).SelectorTitle,
            Setter = static (obj, value) => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).SelectorTitle = value,
            IgnoreCondition = null,
            HasJsonInclude = false,
            IsExtensionData = false,
            NumberHandling = null,
            PropertyName = "SelectorTitle",
            JsonPropertyName = null,
            AttributeProviderFactory = static () => typeof(global::Dock.Model.Mvvm.Core.DockableBase).GetProperty("SelectorTitle", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic, null, typeof(string), global::System.Array.Empty<global::System.Type>(), null),
        };

        // Entry 43 is the last slot. The info objects numbered 0 through 43 give 44 entries,
        // matching the array length set at the top.
        properties[43] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo(options, info43);

        // The array is returned in entry order, which is the order keys are written for a
        // TennisTradesPanel: MdiBounds first, since Model is ignored, and SelectorTitle last.
        return properties;
    }
}
