/*
 * Supplies System.Text.Json with ready-made type descriptions for a dock layout model, so layouts
 * and their panels can be written to and read from JSON without scanning types at run time;
 * reflection runs only in lazy attribute lookups. The context declares the root types it
 * describes. PropertiesPanelPropInit builds the ordered property list for PropertiesPanel: two
 * members that are always excluded, then state declared on Tool, then shared state from
 * DockableBase. Each entry pairs a JSON key with static getter and setter delegates that cast the
 * instance and access the property directly. Entry order, names and flags together fix the JSON
 * shape.
 */
namespace Dock.Serializer.SystemTextJson;

using global::System;
using global::System.Buffers;
using global::System.Collections.Generic;
using global::System.Diagnostics.CodeAnalysis;
using global::System.Reflection;
using global::System.Text.Json;
using global::System.Text.Json.Serialization;
using global::System.Text.Json.Serialization.Metadata;

// Metadata mode gives the serializer type contracts rather than prewritten fast-path writers, so
// every call runs through the general converters and honours every setting in the options. Each
// JsonSerializable entry names a root type that callers may pass as the serialized type. The
// interfaces IDockable, IDock, IRootDock, IDockWindow and the two IList forms are listed so calls
// declared with those abstractions find metadata, and Object is listed so untyped values resolve.
// Implementing IJsonTypeInfoResolver lets an instance be assigned to
// JsonSerializerOptions.TypeInfoResolver. Being internal, it is reachable only from this assembly.
[global::System.Text.Json.Serialization.JsonSourceGenerationOptionsAttribute(GenerationMode = global::System.Text.Json.Serialization.JsonSourceGenerationMode.Metadata)]
[global::System.Text.Json.Serialization.JsonSerializableAttribute(typeof(global::Dock.Model.Controls.IDocumentTemplate))]
[global::System.Text.Json.Serialization.JsonSerializableAttribute(typeof(global::Dock.Model.Controls.IRootDock))]
[global::System.Text.Json.Serialization.JsonSerializableAttribute(typeof(global::Dock.Model.Controls.IToolTemplate))]
[global::System.Text.Json.Serialization.JsonSerializableAttribute(typeof(global::Dock.Model.Core.IDock))]
[global::System.Text.Json.Serialization.JsonSerializableAttribute(typeof(global::Dock.Model.Core.IDockWindow))]
[global::System.Text.Json.Serialization.JsonSerializableAttribute(typeof(global::Dock.Model.Core.IDockable))]
[global::System.Text.Json.Serialization.JsonSerializableAttribute(typeof(global::GalmeLia.App.Docks.Layout.DocksDockWindow))]
[global::System.Text.Json.Serialization.JsonSerializableAttribute(typeof(global::GalmeLia.App.Docks.Layout.DocksDocumentDock))]
[global::System.Text.Json.Serialization.JsonSerializableAttribute(typeof(global::GalmeLia.App.Docks.Layout.DocksProportionalDock))]
[global::System.Text.Json.Serialization.JsonSerializableAttribute(typeof(global::GalmeLia.App.Docks.Layout.DocksRootDock))]
[global::System.Text.Json.Serialization.JsonSerializableAttribute(typeof(global::GalmeLia.App.Docks.Layout.DocksSplitter))]
[global::System.Text.Json.Serialization.JsonSerializableAttribute(typeof(global::GalmeLia.App.Docks.Layout.DocksToolDock))]
[global::System.Text.Json.Serialization.JsonSerializableAttribute(typeof(global::GalmeLia.App.Docks.Panels.ChartPanel))]
[global::System.Text.Json.Serialization.JsonSerializableAttribute(typeof(global::GalmeLia.App.Docks.Panels.EventsPanel))]
[global::System.Text.Json.Serialization.JsonSerializableAttribute(typeof(global::GalmeLia.App.Docks.Panels.LogPanel))]
[global::System.Text.Json.Serialization.JsonSerializableAttribute(typeof(global::GalmeLia.App.Docks.Panels.OrdersPanel))]
[global::System.Text.Json.Serialization.JsonSerializableAttribute(typeof(global::GalmeLia.App.Docks.Panels.PropertiesPanel))]
[global::System.Text.Json.Serialization.JsonSerializableAttribute(typeof(global::GalmeLia.App.Docks.Panels.ScannerPanel))]
[global::System.Text.Json.Serialization.JsonSerializableAttribute(typeof(global::GalmeLia.App.Docks.Panels.TasksPanel))]
[global::System.Text.Json.Serialization.JsonSerializableAttribute(typeof(global::GalmeLia.App.Docks.Panels.WorkersPanel))]
[global::System.Text.Json.Serialization.JsonSerializableAttribute(typeof(global::GalmeLia.App.Windows.LadderWindows.Panels.LadderBoardPanel))]
[global::System.Text.Json.Serialization.JsonSerializableAttribute(typeof(global::GalmeLia.App.Windows.LadderWindows.Panels.LadderChartPanel))]
[global::System.Text.Json.Serialization.JsonSerializableAttribute(typeof(global::GalmeLia.App.Windows.LadderWindows.Panels.LadderMarketPanel))]
[global::System.Text.Json.Serialization.JsonSerializableAttribute(typeof(global::GalmeLia.App.Windows.TennisWindows.Panels.TennisActionsPanel))]
[global::System.Text.Json.Serialization.JsonSerializableAttribute(typeof(global::GalmeLia.App.Windows.TennisWindows.Panels.TennisBotPanel))]
[global::System.Text.Json.Serialization.JsonSerializableAttribute(typeof(global::GalmeLia.App.Windows.TennisWindows.Panels.TennisChartPanel))]
[global::System.Text.Json.Serialization.JsonSerializableAttribute(typeof(global::GalmeLia.App.Windows.TennisWindows.Panels.TennisLadderPanel))]
[global::System.Text.Json.Serialization.JsonSerializableAttribute(typeof(global::GalmeLia.App.Windows.TennisWindows.Panels.TennisOrdersPanel))]
[global::System.Text.Json.Serialization.JsonSerializableAttribute(typeof(global::GalmeLia.App.Windows.TennisWindows.Panels.TennisPointsPanel))]
[global::System.Text.Json.Serialization.JsonSerializableAttribute(typeof(global::GalmeLia.App.Windows.TennisWindows.Panels.TennisScorePanel))]
[global::System.Text.Json.Serialization.JsonSerializableAttribute(typeof(global::GalmeLia.App.Windows.TennisWindows.Panels.TennisTradesPanel))]
[global::System.Text.Json.Serialization.JsonSerializableAttribute(typeof(global::System.Collections.Generic.IList<global::Dock.Model.Core.IDockWindow>))]
[global::System.Text.Json.Serialization.JsonSerializableAttribute(typeof(global::System.Collections.Generic.IList<global::Dock.Model.Core.IDockable>))]
[global::System.Text.Json.Serialization.JsonSerializableAttribute(typeof(global::System.Object))]
[global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Text.Json.SourceGeneration", "10.0.15.3008")]
internal sealed partial class DockSerializerGeneratedJsonContext : global::System.Text.Json.Serialization.JsonSerializerContext, global::System.Text.Json.Serialization.Metadata.IJsonTypeInfoResolver
{
    // Returns the property contract for PropertiesPanel as a fixed array ordered from the most
    // derived declaring type to the base: TablePanel, then Tool, then DockableBase. Every entry is
    // created with the options passed in, so the array belongs to that options instance and
    // matches PropertiesPanel metadata built with the same options. Each call allocates new infos
    // and a new array, and nothing is cached in this method, so repeated calls yield separate but
    // equivalent contracts.
    private static global::System.Text.Json.Serialization.Metadata.JsonPropertyInfo[] PropertiesPanelPropInit(global::System.Text.Json.JsonSerializerOptions options)
    {
        // Length 45 matches slots 0 through 44 filled below. Adding or removing a member means
        // changing this count and every later index together: a slot left unassigned stays null,
        // and an index of 45 or more throws IndexOutOfRangeException before the array is returned.
        var properties = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfo[45];

        // Table, declared on TablePanel, never reaches JSON. JsonIgnoreCondition.Always plus a
        // null getter and setter mean no value is read from the panel on write, and nothing from
        // the input is assigned to it on read. Its Object type argument therefore never drives any
        // conversion. Its attribute provider returns null, so the entry exposes no custom
        // attributes either.
        var info0 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<global::System.Object?>
        {
            // These shape flags are identical in all 45 entries: every member is a public,
            // non-virtual property, none carries JsonInclude, and none is the extension-data sink.
            // Because no entry collects leftovers, JSON keys that match no entry fall to the
            // options' unmapped-member setting, which by default skips them silently.
            IsProperty = true,
            IsPublic = true,
            IsVirtual = false,
            DeclaringType = typeof(global::GalmeLia.App.Docks.Panels.TablePanel),
            Converter = null,
            Getter = null,
            Setter = null,
            IgnoreCondition = global::System.Text.Json.Serialization.JsonIgnoreCondition.Always,
            HasJsonInclude = false,
            IsExtensionData = false,
            NumberHandling = null,
            PropertyName = "Table",
            JsonPropertyName = null,
            AttributeProviderFactory = static () => null,
        };

        // CreatePropertyInfo turns the value bag into a JsonPropertyInfo bound to options. The
        // array index, not the numeric suffix of the local variable, fixes where the property
        // stands in written output.
        properties[0] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo(options, info0);

        // Model is excluded exactly like Table: it has no accessors and an ignore condition of
        // Always. A Model value held by the panel is never written, and a "Model" key in the input
        // leaves the panel untouched.
        var info1 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<global::System.Object?>
        {
            IsProperty = true,
            IsPublic = true,
            IsVirtual = false,
            DeclaringType = typeof(global::GalmeLia.App.Docks.Panels.TablePanel),
            Converter = null,
            Getter = null,
            Setter = null,
            IgnoreCondition = global::System.Text.Json.Serialization.JsonIgnoreCondition.Always,
            HasJsonInclude = false,
            IsExtensionData = false,
            NumberHandling = null,
            PropertyName = "Model",
            JsonPropertyName = null,
            AttributeProviderFactory = static () => null,
        };

        // Slots 0 and 1 therefore produce no output. A written PropertiesPanel object begins with
        // MdiBounds, the first member declared on Tool, and ends with SelectorTitle from slot 44.
        properties[1] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo(options, info1);

        // MdiBounds starts the Tool block. Its getter and setter cast the untyped instance to
        // Tool, so this contract only works for objects that are Tool instances; any other object
        // makes the cast throw InvalidCastException. With Converter left null, the DockRect
        // converter comes from the options' resolver chain.
        var info2 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<global::Dock.Model.Core.DockRect>
        {
            // Getter and Setter are static lambdas. They capture no state, receive the target as
            // object and perform one checked cast per access, so the declaring type named inside
            // them has to match the real class hierarchy of the serialized instance.
            IsProperty = true,
            IsPublic = true,
            IsVirtual = false,
            DeclaringType = typeof(global::Dock.Model.Mvvm.Controls.Tool),
            Converter = null,
            Getter = static (obj) => ((global::Dock.Model.Mvvm.Controls.Tool)obj).MdiBounds,
            Setter = static (obj, value) => ((global::Dock.Model.Mvvm.Controls.Tool)obj).MdiBounds = value!,
            IgnoreCondition = null,
            HasJsonInclude = false,
            IsExtensionData = false,
            NumberHandling = null,
            PropertyName = "MdiBounds",
            JsonPropertyName = null,
            AttributeProviderFactory = static () => typeof(global::Dock.Model.Mvvm.Controls.Tool).GetProperty("MdiBounds", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, null, typeof(global::Dock.Model.Core.DockRect), global::System.Array.Empty<global::System.Type>(), null),
        };

        // Each AttributeProviderFactory runs only when code asks this property for its custom
        // attributes. It finds the PropertyInfo by name with Public, NonPublic and Instance
        // binding, the exact property type and an empty parameter list, which rules out indexers.
        // Until that first request, no reflection happens for the member.
        properties[2] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo(options, info2);

        // MdiState is an enum with no converter set here, so under default options it is written
        // as its underlying integer. Adding JsonStringEnumConverter to the options writes member
        // names instead. JSON written that way cannot be read back under default options, which
        // accept only numbers for enum values.
        var info3 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<global::Dock.Model.Core.MdiWindowState>
        {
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
            AttributeProviderFactory = static () => typeof(global::Dock.Model.Mvvm.Controls.Tool).GetProperty("MdiState", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, null, typeof(global::Dock.Model.Core.MdiWindowState), global::System.Array.Empty<global::System.Type>(), null),
        };

        // The default numeric enum handling does not check that a number matches a declared
        // member. A value such as 99 in the JSON is stored as-is and written back unchanged.
        properties[3] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo(options, info3);

        // MdiZIndex is a 32-bit integer. A JSON number such as 3 binds, while 3.5 or 2147483648
        // raises JsonException. The string "3" is also rejected unless the options allow reading
        // numbers from strings, because NumberHandling is null here and the options' value
        // applies.
        var info4 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<global::System.Int32>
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
            AttributeProviderFactory = static () => typeof(global::Dock.Model.Mvvm.Controls.Tool).GetProperty("MdiZIndex", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, null, typeof(global::System.Int32), global::System.Array.Empty<global::System.Type>(), null),
        };

        // As with every entry whose Setter is non-null, a missing key in the input means the
        // setter is never invoked. MdiZIndex then keeps whatever value the newly created panel
        // already had.
        properties[4] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo(options, info4);

        // IsOpen, like every Boolean entry here, accepts only the JSON literals true and false.
        // Inputs of 1, 0 or "true" fail with JsonException, and number handling settings do not
        // change that.
        var info5 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<global::System.Boolean>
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
            AttributeProviderFactory = static () => typeof(global::Dock.Model.Mvvm.Controls.Tool).GetProperty("IsOpen", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, null, typeof(global::System.Boolean), global::System.Array.Empty<global::System.Type>(), null),
        };

        // IgnoreCondition is null in this and every later entry, so the options'
        // DefaultIgnoreCondition decides omission. Under default options nothing is omitted, and
        // IsOpen is written even when it is false.
        properties[5] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo(options, info5);

        // IsActive is assigned straight from the JSON through its public setter, so any logic in
        // that setter also runs during reading. When the panel is created before its properties
        // are read, setters run in the order keys appear in the input text, not in this array's
        // order.
        var info6 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<global::System.Boolean>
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
            AttributeProviderFactory = static () => typeof(global::Dock.Model.Mvvm.Controls.Tool).GetProperty("IsActive", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, null, typeof(global::System.Boolean), global::System.Array.Empty<global::System.Type>(), null),
        };

        properties[6] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo(options, info6);

        // IsSelected closes the Tool block. From slot 8 on, every accessor casts to DockableBase
        // instead, so the same instance must also be a DockableBase for those entries to work.
        var info7 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<global::System.Boolean>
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
            AttributeProviderFactory = static () => typeof(global::Dock.Model.Mvvm.Controls.Tool).GetProperty("IsSelected", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, null, typeof(global::System.Boolean), global::System.Array.Empty<global::System.Type>(), null),
        };

        properties[7] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo(options, info7);

        // Id is the first DockableBase member. Its metadata type is String?, while the setter
        // applies the null-forgiving operator; that operator only silences compiler warnings and
        // stores null at run time if the JSON value is null.
        var info8 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<global::System.String?>
        {
            IsProperty = true,
            IsPublic = true,
            IsVirtual = false,
            DeclaringType = typeof(global::Dock.Model.Mvvm.Core.DockableBase),
            Converter = null,
            Getter = static (obj) => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).Id,
            Setter = static (obj, value) => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).Id = value!,
            IgnoreCondition = null,
            HasJsonInclude = false,
            IsExtensionData = false,
            NumberHandling = null,
            PropertyName = "Id",
            JsonPropertyName = null,
            AttributeProviderFactory = static () => typeof(global::Dock.Model.Mvvm.Core.DockableBase).GetProperty("Id", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, null, typeof(global::System.String), global::System.Array.Empty<global::System.Type>(), null),
        };

        // No per-property converter is set for strings, so Id is written as a JSON string escaped
        // by the options' encoder. A JSON number or object in its place fails with JsonException.
        properties[8] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo(options, info8);
        // Clearing IsGetNullable marks Id as non-nullable on write. This is enforced only when
        // JsonSerializerOptions.RespectNullableAnnotations is true; in that case a null Id throws
        // instead of being written as null.
        properties[8].IsGetNullable = false;
        // IsSetNullable is the read-side twin. With that option on, "Id": null in the input raises
        // JsonException; with it off, which is the default, null reaches the setter unchanged.
        properties[8].IsSetNullable = false;

        var info9 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<global::System.String?>
        {
            IsProperty = true,
            IsPublic = true,
            IsVirtual = false,
            DeclaringType = typeof(global::Dock.Model.Mvvm.Core.DockableBase),
            Converter = null,
            Getter = static (obj) => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).Title,
            Setter = static (obj, value) => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).Title = value!,
            IgnoreCondition = null,
            HasJsonInclude = false,
            IsExtensionData = false,
            NumberHandling = null,
            PropertyName = "Title",
            JsonPropertyName = null,
            AttributeProviderFactory = static () => typeof(global::Dock.Model.Mvvm.Core.DockableBase).GetProperty("Title", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, null, typeof(global::System.String), global::System.Array.Empty<global::System.Type>(), null),
        };

        properties[9] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo(options, info9);
        // Title receives the same two nullability flags as Id. That makes Id and Title the only
        // entries in this list whose nulls the nullable-annotation option can reject.
        properties[9].IsGetNullable = false;
        // Both flags are needed to check both directions. Clearing only one would enforce non-null
        // values on writes alone or on reads alone.
        properties[9].IsSetNullable = false;

        // Context is typed Object. On write, the serializer uses the runtime type of the stored
        // value and needs metadata for that type from the resolver. On read it has no concrete
        // target, so {"a":1} comes back as a JsonElement rather than as the object originally
        // stored.
        var info10 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<global::System.Object?>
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
            AttributeProviderFactory = static () => typeof(global::Dock.Model.Mvvm.Core.DockableBase).GetProperty("Context", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, null, typeof(global::System.Object), global::System.Array.Empty<global::System.Type>(), null),
        };

        // A null Context is written as null and read back as null. Only non-null values go through
        // the runtime-type lookup.
        properties[10] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo(options, info10);

        // Owner is typed by the IDockable interface, and writing follows the referenced object. If
        // that object's members lead back to this panel and the options set no ReferenceHandler,
        // the serializer reports a possible object cycle once MaxDepth, 64 by default, is
        // exceeded. Reading a non-null object into the interface needs polymorphic metadata or a
        // converter, since an interface cannot be instantiated.
        var info11 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<global::Dock.Model.Core.IDockable?>
        {
            // Without reference preservation in the options, Owner's JSON value is the full nested
            // object rather than an identifier. With ReferenceHandler.Preserve, $id and $ref keys
            // appear instead of repeated copies.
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
            AttributeProviderFactory = static () => typeof(global::Dock.Model.Mvvm.Core.DockableBase).GetProperty("Owner", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, null, typeof(global::Dock.Model.Core.IDockable), global::System.Array.Empty<global::System.Type>(), null),
        };

        // A JSON null simply assigns null to Owner, without involving the interface rules.
        properties[11] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo(options, info11);

        // OriginalOwner follows Owner's rules. When both point at the same object and no
        // ReferenceHandler preserves references, that object is written twice in full and read
        // back as two separate instances, so reference identity is lost.
        var info12 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<global::Dock.Model.Core.IDockable?>
        {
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
            AttributeProviderFactory = static () => typeof(global::Dock.Model.Mvvm.Core.DockableBase).GetProperty("OriginalOwner", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, null, typeof(global::Dock.Model.Core.IDockable), global::System.Array.Empty<global::System.Type>(), null),
        };

        // With ReferenceHandler.Preserve, the second occurrence of a shared owner becomes a
        // {"$ref": ...} pointer. Owner and OriginalOwner then read back as one instance.
        properties[12] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo(options, info12);

        // Factory holds an IFactory reference and is treated like the other interface-typed
        // members. It is written through the declared interface contract unless polymorphism is
        // configured, set to null from a JSON null, and needs a constructible type for any
        // non-null object on read.
        var info13 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<global::Dock.Model.Core.IFactory?>
        {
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
            AttributeProviderFactory = static () => typeof(global::Dock.Model.Mvvm.Core.DockableBase).GetProperty("Factory", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, null, typeof(global::Dock.Model.Core.IFactory), global::System.Array.Empty<global::System.Type>(), null),
        };

        // A null Factory is written as "Factory": null unless the options set
        // DefaultIgnoreCondition to WhenWritingNull, in which case the key is omitted and reading
        // leaves the constructed value in place.
        properties[13] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo(options, info13);

        // IsEmpty is restored exactly as stored in the JSON; this contract does not derive it from
        // any other member.
        var info14 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<global::System.Boolean>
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
            AttributeProviderFactory = static () => typeof(global::Dock.Model.Mvvm.Core.DockableBase).GetProperty("IsEmpty", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, null, typeof(global::System.Boolean), global::System.Array.Empty<global::System.Type>(), null),
        };

        properties[14] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo(options, info14);

        var info15 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<global::System.Boolean>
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
            AttributeProviderFactory = static () => typeof(global::Dock.Model.Mvvm.Core.DockableBase).GetProperty("IsCollapsable", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, null, typeof(global::System.Boolean), global::System.Array.Empty<global::System.Type>(), null),
        };

        // The key is spelled exactly IsCollapsable. Renaming the CLR property changes the key, and
        // JSON saved under the current name would then no longer bind to it.
        properties[15] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo(options, info15);

        // Proportion is a double without per-property number handling, so the options decide how
        // it is written. Under default options a NaN or infinite value cannot be written and
        // throws. With AllowNamedFloatingPointLiterals, such a value is written as "NaN",
        // "Infinity" or "-Infinity" and read back from those strings.
        var info16 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<global::System.Double>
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
            AttributeProviderFactory = static () => typeof(global::Dock.Model.Mvvm.Core.DockableBase).GetProperty("Proportion", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, null, typeof(global::System.Double), global::System.Array.Empty<global::System.Type>(), null),
        };

        // Doubles are written in the shortest text that round-trips, so 0.25 is written as 0.25
        // and reading it back restores exactly the same double.
        properties[16] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo(options, info16);

        // Every entry leaves JsonPropertyName null, so each key is the CLR name passed through the
        // options' naming policy. With no policy the key here is Dock. With
        // JsonNamingPolicy.CamelCase it is dock, MdiZIndex becomes mdiZIndex and Id becomes id.
        var info17 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<global::Dock.Model.Core.DockMode>
        {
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
            AttributeProviderFactory = static () => typeof(global::Dock.Model.Mvvm.Core.DockableBase).GetProperty("Dock", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, null, typeof(global::Dock.Model.Core.DockMode), global::System.Array.Empty<global::System.Type>(), null),
        };

        // Key matching on read is case-sensitive by default. An input key "dock" binds to this
        // entry only if the options enable PropertyNameCaseInsensitive or apply the same
        // camel-case policy; otherwise it counts as an unmatched key.
        properties[17] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo(options, info17);

        // DockingState follows the same enum rules as MdiState. Because the number rather than the
        // name is written by default, changing that enum's numeric values changes how previously
        // saved layouts are read.
        var info18 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<global::Dock.Model.Core.DockingWindowState>
        {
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
            AttributeProviderFactory = static () => typeof(global::Dock.Model.Mvvm.Core.DockableBase).GetProperty("DockingState", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, null, typeof(global::Dock.Model.Core.DockingWindowState), global::System.Array.Empty<global::System.Type>(), null),
        };

        properties[18] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo(options, info18);

        // Column, Row, ColumnSpan and RowSpan are plain Int32 values. This contract sets no
        // bounds, so a negative or zero number in the JSON is passed unchanged to the setter, and
        // nothing here checks ranges.
        var info19 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<global::System.Int32>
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
            AttributeProviderFactory = static () => typeof(global::Dock.Model.Mvvm.Core.DockableBase).GetProperty("Column", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, null, typeof(global::System.Int32), global::System.Array.Empty<global::System.Type>(), null),
        };

        // Int32 reading requires an integral JSON literal. A number written with a fraction or
        // exponent, such as 2.0, is rejected with JsonException even though its value is whole.
        properties[19] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo(options, info19);

        // Row sits right after Column, and ColumnSpan and RowSpan follow. Written JSON therefore
        // keeps the four grid values adjacent in that order.
        var info20 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<global::System.Int32>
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
            AttributeProviderFactory = static () => typeof(global::Dock.Model.Mvvm.Core.DockableBase).GetProperty("Row", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, null, typeof(global::System.Int32), global::System.Array.Empty<global::System.Type>(), null),
        };

        properties[20] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo(options, info20);

        var info21 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<global::System.Int32>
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
            AttributeProviderFactory = static () => typeof(global::Dock.Model.Mvvm.Core.DockableBase).GetProperty("ColumnSpan", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, null, typeof(global::System.Int32), global::System.Array.Empty<global::System.Type>(), null),
        };

        properties[21] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo(options, info21);

        var info22 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<global::System.Int32>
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
            AttributeProviderFactory = static () => typeof(global::Dock.Model.Mvvm.Core.DockableBase).GetProperty("RowSpan", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, null, typeof(global::System.Int32), global::System.Array.Empty<global::System.Type>(), null),
        };

        properties[22] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo(options, info22);

        // If the options set DefaultIgnoreCondition to WhenWritingDefault, this flag and every
        // other false flag, zero integer and 0.0 double drop out of the output. Reading such JSON
        // then leaves those members at their constructed values instead of forcing them to the
        // defaults.
        var info23 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<global::System.Boolean>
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
            AttributeProviderFactory = static () => typeof(global::Dock.Model.Mvvm.Core.DockableBase).GetProperty("IsSharedSizeScope", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, null, typeof(global::System.Boolean), global::System.Array.Empty<global::System.Type>(), null),
        };

        properties[23] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo(options, info23);

        // CollapsedProportion shares Proportion's floating-point rules, including the failure on
        // NaN or infinity under default options.
        var info24 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<global::System.Double>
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
            AttributeProviderFactory = static () => typeof(global::Dock.Model.Mvvm.Core.DockableBase).GetProperty("CollapsedProportion", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, null, typeof(global::System.Double), global::System.Array.Empty<global::System.Type>(), null),
        };

        properties[24] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo(options, info24);

        // MinWidth, MaxWidth, MinHeight and MaxHeight are doubles as well. A size held as
        // double.PositiveInfinity would hit the named-literal rule and make the whole serialize
        // call throw under default options.
        var info25 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<global::System.Double>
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
            AttributeProviderFactory = static () => typeof(global::Dock.Model.Mvvm.Core.DockableBase).GetProperty("MinWidth", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, null, typeof(global::System.Double), global::System.Array.Empty<global::System.Type>(), null),
        };

        properties[25] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo(options, info25);

        var info26 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<global::System.Double>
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
            AttributeProviderFactory = static () => typeof(global::Dock.Model.Mvvm.Core.DockableBase).GetProperty("MaxWidth", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, null, typeof(global::System.Double), global::System.Array.Empty<global::System.Type>(), null),
        };

        properties[26] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo(options, info26);

        var info27 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<global::System.Double>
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
            AttributeProviderFactory = static () => typeof(global::Dock.Model.Mvvm.Core.DockableBase).GetProperty("MinHeight", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, null, typeof(global::System.Double), global::System.Array.Empty<global::System.Type>(), null),
        };

        properties[27] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo(options, info27);

        var info28 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<global::System.Double>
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
            AttributeProviderFactory = static () => typeof(global::Dock.Model.Mvvm.Core.DockableBase).GetProperty("MaxHeight", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, null, typeof(global::System.Double), global::System.Array.Empty<global::System.Type>(), null),
        };

        // MaxHeight completes the four size limits. The contract checks no relation between a
        // minimum and its maximum, so each value is assigned exactly as it appears.
        properties[28] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo(options, info28);

        // The capability flags from CanClose through CanDockAsDocument are separate Boolean
        // entries. They are written in array order: CanClose and CanPin first, CanFloat, CanDrag
        // and CanDrop later, and CanDockAsDocument last.
        var info29 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<global::System.Boolean>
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
            AttributeProviderFactory = static () => typeof(global::Dock.Model.Mvvm.Core.DockableBase).GetProperty("CanClose", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, null, typeof(global::System.Boolean), global::System.Array.Empty<global::System.Type>(), null),
        };

        properties[29] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo(options, info29);

        var info30 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<global::System.Boolean>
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
            AttributeProviderFactory = static () => typeof(global::Dock.Model.Mvvm.Core.DockableBase).GetProperty("CanPin", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, null, typeof(global::System.Boolean), global::System.Array.Empty<global::System.Type>(), null),
        };

        properties[30] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo(options, info30);

        // KeepPinnedDockableVisible is read and written like the other flags. Its full name is
        // used verbatim as the key unless a naming policy changes it.
        var info31 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<global::System.Boolean>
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
            AttributeProviderFactory = static () => typeof(global::Dock.Model.Mvvm.Core.DockableBase).GetProperty("KeepPinnedDockableVisible", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, null, typeof(global::System.Boolean), global::System.Array.Empty<global::System.Type>(), null),
        };

        properties[31] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo(options, info31);

        // PinnedDockDisplayModeOverride is a nullable enum. Null is written as JSON null and a set
        // value as its integer, so an unset override stays distinct from whichever member has the
        // value 0.
        var info32 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<global::Dock.Model.Core.PinnedDockDisplayMode?>
        {
            // The getter returns the nullable value directly, so a panel with no override writes
            // "PinnedDockDisplayModeOverride": null. Under WhenWritingNull in the options, that
            // key is omitted instead.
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
            AttributeProviderFactory = static () => typeof(global::Dock.Model.Mvvm.Core.DockableBase).GetProperty("PinnedDockDisplayModeOverride", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, null, typeof(global::Dock.Model.Core.PinnedDockDisplayMode?), global::System.Array.Empty<global::System.Type>(), null),
        };

        properties[32] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo(options, info32);

        // PinnedBounds is a nullable DockRect, so the reflection lookup asks for typeof(DockRect?)
        // to match the exact property type. A JSON null clears it; an object is read through
        // DockRect's own metadata and then wrapped.
        var info33 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<global::Dock.Model.Core.DockRect?>
        {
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
            AttributeProviderFactory = static () => typeof(global::Dock.Model.Mvvm.Core.DockableBase).GetProperty("PinnedBounds", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, null, typeof(global::Dock.Model.Core.DockRect?), global::System.Array.Empty<global::System.Type>(), null),
        };

        properties[33] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo(options, info33);

        var info34 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<global::System.Boolean>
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
            AttributeProviderFactory = static () => typeof(global::Dock.Model.Mvvm.Core.DockableBase).GetProperty("CanFloat", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, null, typeof(global::System.Boolean), global::System.Array.Empty<global::System.Type>(), null),
        };

        properties[34] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo(options, info34);

        var info35 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<global::System.Boolean>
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
            AttributeProviderFactory = static () => typeof(global::Dock.Model.Mvvm.Core.DockableBase).GetProperty("CanDrag", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, null, typeof(global::System.Boolean), global::System.Array.Empty<global::System.Type>(), null),
        };

        properties[35] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo(options, info35);

        var info36 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<global::System.Boolean>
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
            AttributeProviderFactory = static () => typeof(global::Dock.Model.Mvvm.Core.DockableBase).GetProperty("CanDrop", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, null, typeof(global::System.Boolean), global::System.Array.Empty<global::System.Type>(), null),
        };

        properties[36] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo(options, info36);

        var info37 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<global::System.Boolean>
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
            AttributeProviderFactory = static () => typeof(global::Dock.Model.Mvvm.Core.DockableBase).GetProperty("CanDockAsDocument", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, null, typeof(global::System.Boolean), global::System.Array.Empty<global::System.Type>(), null),
        };

        properties[37] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo(options, info37);

        // DockCapabilityOverrides has no converter here, so its shape comes entirely from the
        // metadata the options' resolver returns for that type. If none is available, configuring
        // this contract fails before any data is read or written.
        var info38 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<global::Dock.Model.Core.DockCapabilityOverrides>
        {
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
            AttributeProviderFactory = static () => typeof(global::Dock.Model.Mvvm.Core.DockableBase).GetProperty("DockCapabilityOverrides", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, null, typeof(global::Dock.Model.Core.DockCapabilityOverrides), global::System.Array.Empty<global::System.Type>(), null),
        };

        properties[38] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo(options, info38);

        // IsModified is stored and restored like any other flag, so a panel read back reports
        // exactly the saved value.
        var info39 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<global::System.Boolean>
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
            AttributeProviderFactory = static () => typeof(global::Dock.Model.Mvvm.Core.DockableBase).GetProperty("IsModified", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, null, typeof(global::System.Boolean), global::System.Array.Empty<global::System.Type>(), null),
        };

        properties[39] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo(options, info39);

        // DockGroup also assigns through a null-forgiving setter, but unlike Id and Title its
        // nullability flags stay at their defaults. A null DockGroup is written and read as null
        // even when the options respect nullable annotations.
        var info40 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<global::System.String?>
        {
            IsProperty = true,
            IsPublic = true,
            IsVirtual = false,
            DeclaringType = typeof(global::Dock.Model.Mvvm.Core.DockableBase),
            Converter = null,
            Getter = static (obj) => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).DockGroup,
            Setter = static (obj, value) => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).DockGroup = value!,
            IgnoreCondition = null,
            HasJsonInclude = false,
            IsExtensionData = false,
            NumberHandling = null,
            PropertyName = "DockGroup",
            JsonPropertyName = null,
            AttributeProviderFactory = static () => typeof(global::Dock.Model.Mvvm.Core.DockableBase).GetProperty("DockGroup", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, null, typeof(global::System.String), global::System.Array.Empty<global::System.Type>(), null),
        };

        properties[40] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo(options, info40);

        // AllowedDockOperations and AllowedDropOperations share the DockOperationMask enum type.
        // With default options, any combination of its members is written as the single underlying
        // integer and read back the same way.
        var info41 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<global::Dock.Model.Core.DockOperationMask>
        {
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
            AttributeProviderFactory = static () => typeof(global::Dock.Model.Mvvm.Core.DockableBase).GetProperty("AllowedDockOperations", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, null, typeof(global::Dock.Model.Core.DockOperationMask), global::System.Array.Empty<global::System.Type>(), null),
        };

        properties[41] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo(options, info41);

        var info42 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<global::Dock.Model.Core.DockOperationMask>
        {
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
            AttributeProviderFactory = static () => typeof(global::Dock.Model.Mvvm.Core.DockableBase).GetProperty("AllowedDropOperations", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, null, typeof(global::Dock.Model.Core.DockOperationMask), global::System.Array.Empty<global::System.Type>(), null),
        };

        // The two masks are separate keys, so a JSON object may carry one without the other; the
        // missing one keeps its constructed value.
        properties[42] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo(options, info42);

        var info43 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<global::System.Boolean>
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
            AttributeProviderFactory = static () => typeof(global::Dock.Model.Mvvm.Core.DockableBase).GetProperty("ShowInSelector", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, null, typeof(global::System.Boolean), global::System.Array.Empty<global::System.Type>(), null),
        };

        properties[43] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo(options, info43);

        // SelectorTitle, in the last slot, is treated like DockGroup: it has a null-forgiving
        // setter and default nullability flags, so null is accepted in both directions.
        var info44 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<global::System.String?>
        {
            IsProperty = true,
            IsPublic = true,
            IsVirtual = false,
            DeclaringType = typeof(global::Dock.Model.Mvvm.Core.DockableBase),
            Converter = null,
            Getter = static (obj) => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).SelectorTitle,
            Setter = static (obj, value) => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).SelectorTitle = value!,
            IgnoreCondition = null,
            HasJsonInclude = false,
            IsExtensionData = false,
            NumberHandling = null,
            PropertyName = "SelectorTitle",
            JsonPropertyName = null,
            AttributeProviderFactory = static () => typeof(global::Dock.Model.Mvvm.Core.DockableBase).GetProperty("SelectorTitle", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, null, typeof(global::System.String), global::System.Array.Empty<global::System.Type>(), null),
        };

        // Slot 44 completes the array, so every index from 0 to 44 now holds a JsonPropertyInfo
        // and none is left null.
        properties[44] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo(options, info44);

        // The array is returned without further checks. The serializer validates it when the type
        // metadata is configured, and two entries mapping to the same JSON key would raise
        // InvalidOperationException at that point. The 45 keys above are distinct, also after
        // camel-casing.
        return properties;
    }
}
