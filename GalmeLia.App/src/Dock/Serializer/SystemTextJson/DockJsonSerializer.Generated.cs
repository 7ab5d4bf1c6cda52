/*
 * Supplies System.Text.Json with type metadata for a docking layout model, so object graphs built
 * from these types can be serialized and deserialized through a JsonSerializerContext. The model
 * covers dock interfaces, layout enums and structs, window and dock classes, and concrete panel
 * classes. A caller either uses the shared Default instance or constructs one around its own
 * options, and the base context links those options to this class as their metadata resolver. When
 * the serializer needs metadata for a type, the options call the explicit
 * IJsonTypeInfoResolver.GetTypeInfo, which matches the exact type and calls the matching Create_
 * method. Each Create_ method first lets a converter registered in the options take over the type,
 * builds default metadata only if none does, and tags the result with this context as its origin.
 */
namespace Dock.Serializer.SystemTextJson
{
    using global::System;
    using global::System.Collections;
    using global::System.Collections.Generic;
    using global::System.ComponentModel;
    using global::System.Runtime.CompilerServices;
    using global::System.Text.Json.Serialization;
    using global::System.Text.Json;

    // The JsonSerializable entries name the root types the context is declared for, and the
    // resolver further down also answers for enums, structs, nullable wrappers, lists,
    // dictionaries and delegates. Metadata generation mode means only descriptive metadata is
    // produced and no fast-path writers, which is why Create_ICommand leaves SerializeHandler
    // null.
    [global::System.Text.Json.Serialization.JsonSerializable(typeof(global::Dock.Model.Controls.IDocumentTemplate))]
    [global::System.Text.Json.Serialization.JsonSerializable(typeof(global::Dock.Model.Controls.IRootDock))]
    [global::System.Text.Json.Serialization.JsonSerializable(typeof(global::Dock.Model.Controls.IToolTemplate))]
    [global::System.Text.Json.Serialization.JsonSerializable(typeof(global::Dock.Model.Core.IDock))]
    [global::System.Text.Json.Serialization.JsonSerializable(typeof(global::Dock.Model.Core.IDockWindow))]
    [global::System.Text.Json.Serialization.JsonSerializable(typeof(global::Dock.Model.Core.IDockable))]
    [global::System.Text.Json.Serialization.JsonSerializable(typeof(global::GalmeLia.App.Docks.Layout.DocksDockWindow))]
    [global::System.Text.Json.Serialization.JsonSerializable(typeof(global::GalmeLia.App.Docks.Layout.DocksDocumentDock))]
    [global::System.Text.Json.Serialization.JsonSerializable(typeof(global::GalmeLia.App.Docks.Layout.DocksProportionalDock))]
    [global::System.Text.Json.Serialization.JsonSerializable(typeof(global::GalmeLia.App.Docks.Layout.DocksRootDock))]
    [global::System.Text.Json.Serialization.JsonSerializable(typeof(global::GalmeLia.App.Docks.Layout.DocksSplitter))]
    [global::System.Text.Json.Serialization.JsonSerializable(typeof(global::GalmeLia.App.Docks.Layout.DocksToolDock))]
    [global::System.Text.Json.Serialization.JsonSerializable(typeof(global::GalmeLia.App.Docks.Panels.ChartPanel))]
    [global::System.Text.Json.Serialization.JsonSerializable(typeof(global::GalmeLia.App.Docks.Panels.EventsPanel))]
    [global::System.Text.Json.Serialization.JsonSerializable(typeof(global::GalmeLia.App.Docks.Panels.LogPanel))]
    [global::System.Text.Json.Serialization.JsonSerializable(typeof(global::GalmeLia.App.Docks.Panels.OrdersPanel))]
    [global::System.Text.Json.Serialization.JsonSerializable(typeof(global::GalmeLia.App.Docks.Panels.PropertiesPanel))]
    [global::System.Text.Json.Serialization.JsonSerializable(typeof(global::GalmeLia.App.Docks.Panels.ScannerPanel))]
    [global::System.Text.Json.Serialization.JsonSerializable(typeof(global::GalmeLia.App.Docks.Panels.TasksPanel))]
    [global::System.Text.Json.Serialization.JsonSerializable(typeof(global::GalmeLia.App.Docks.Panels.WorkersPanel))]
    [global::System.Text.Json.Serialization.JsonSerializable(typeof(global::GalmeLia.App.Windows.LadderWindows.Panels.LadderBoardPanel))]
    [global::System.Text.Json.Serialization.JsonSerializable(typeof(global::GalmeLia.App.Windows.LadderWindows.Panels.LadderChartPanel))]
    [global::System.Text.Json.Serialization.JsonSerializable(typeof(global::GalmeLia.App.Windows.LadderWindows.Panels.LadderMarketPanel))]
    [global::System.Text.Json.Serialization.JsonSerializable(typeof(global::GalmeLia.App.Windows.TennisWindows.Panels.TennisActionsPanel))]
    [global::System.Text.Json.Serialization.JsonSerializable(typeof(global::GalmeLia.App.Windows.TennisWindows.Panels.TennisBotPanel))]
    [global::System.Text.Json.Serialization.JsonSerializable(typeof(global::GalmeLia.App.Windows.TennisWindows.Panels.TennisChartPanel))]
    [global::System.Text.Json.Serialization.JsonSerializable(typeof(global::GalmeLia.App.Windows.TennisWindows.Panels.TennisLadderPanel))]
    [global::System.Text.Json.Serialization.JsonSerializable(typeof(global::GalmeLia.App.Windows.TennisWindows.Panels.TennisOrdersPanel))]
    [global::System.Text.Json.Serialization.JsonSerializable(typeof(global::GalmeLia.App.Windows.TennisWindows.Panels.TennisPointsPanel))]
    [global::System.Text.Json.Serialization.JsonSerializable(typeof(global::GalmeLia.App.Windows.TennisWindows.Panels.TennisScorePanel))]
    [global::System.Text.Json.Serialization.JsonSerializable(typeof(global::GalmeLia.App.Windows.TennisWindows.Panels.TennisTradesPanel))]
    [global::System.Text.Json.Serialization.JsonSerializable(typeof(global::System.Collections.Generic.IList<global::Dock.Model.Core.IDockWindow>))]
    [global::System.Text.Json.Serialization.JsonSerializable(typeof(global::System.Collections.Generic.IList<global::Dock.Model.Core.IDockable>))]
    [global::System.Text.Json.Serialization.JsonSerializable(typeof(object))]
    [global::System.Text.Json.Serialization.JsonSourceGenerationOptions(GenerationMode = global::System.Text.Json.Serialization.JsonSourceGenerationMode.Metadata)]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Text.Json.SourceGeneration", "10.0.15.3008")]
    internal sealed partial class DockSerializerGeneratedJsonContext : global::System.Text.Json.Serialization.JsonSerializerContext, global::System.Text.Json.Serialization.Metadata.IJsonTypeInfoResolver
    {
        // Plain default options, built once and shared by every instance.
        // GeneratedSerializerOptions returns this object as the template for a context constructed
        // without options. Default builds its options as a copy of it, so this shared object is
        // not itself the one passed to Default's base constructor.
        private static readonly global::System.Text.Json.JsonSerializerOptions s_defaultOptions = new global::System.Text.Json.JsonSerializerOptions();
        // Backing cache for the Int32 property. It stays null until that property is first read,
        // then holds the metadata the options returned for int.
        private global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<int> _Int32;

        // Backing cache for the Object property, filled on first read in the same way as _Int32.
        private global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<object> _Object;

        // Backing cache for the String property, filled on first read in the same way as _Int32.
        private global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<string> _String;


        // Typed metadata accessors, one per covered type, each named after the type's simple name,
        // such as IRootDock or ChartPanel. Each one is typed as JsonTypeInfo<T>, so it can be
        // passed to the JsonSerializer overloads that take typed metadata instead of a Type.
        public global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::Dock.Model.Controls.IDocumentTemplate> IDocumentTemplate { get; }
        public global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::Dock.Model.Controls.IRootDock> IRootDock { get; }
        public global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::Dock.Model.Controls.IToolDock> IToolDock { get; }
        public global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::Dock.Model.Controls.IToolTemplate> IToolTemplate { get; }
        public global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::Dock.Model.Core.Alignment> Alignment { get; }
        public global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::Dock.Model.Core.DockCapability> DockCapability { get; }
        public global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::Dock.Model.Core.DockCapabilityEvaluation> DockCapabilityEvaluation { get; }
        public global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::Dock.Model.Core.DockCapabilityOverrides> DockCapabilityOverrides { get; }
        public global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::Dock.Model.Core.DockCapabilityPolicy> DockCapabilityPolicy { get; }
        public global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::Dock.Model.Core.DockCapabilityValueSource> DockCapabilityValueSource { get; }
        public global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::Dock.Model.Core.DockFloatingWindowHostMode> DockFloatingWindowHostMode { get; }
        public global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::Dock.Model.Core.DockingWindowState> DockingWindowState { get; }
        public global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::Dock.Model.Core.DockMode> DockMode { get; }
        public global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::Dock.Model.Core.DockOperationMask> DockOperationMask { get; }
        public global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::Dock.Model.Core.DockPoint> DockPoint { get; }
        public global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::Dock.Model.Core.DockRect> DockRect { get; }
        public global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::Dock.Model.Core.DockWindowOwnerMode> DockWindowOwnerMode { get; }
        public global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::Dock.Model.Core.DockWindowState> DockWindowState { get; }
        public global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::Dock.Model.Core.DocumentCloseButtonShowMode> DocumentCloseButtonShowMode { get; }
        public global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::Dock.Model.Core.DocumentLayoutMode> DocumentLayoutMode { get; }
        public global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::Dock.Model.Core.DocumentTabLayout> DocumentTabLayout { get; }
        public global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::Dock.Model.Core.GlobalDockTrackingState> GlobalDockTrackingState { get; }
        public global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::Dock.Model.Core.GripMode> GripMode { get; }
        public global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::Dock.Model.Core.IDock> IDock { get; }
        public global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::Dock.Model.Core.IDockable> IDockable { get; }
        public global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::Dock.Model.Core.IDockableControl> IDockableControl { get; }
        public global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::Dock.Model.Core.IDockControl> IDockControl { get; }
        public global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::Dock.Model.Core.IDockControlState> IDockControlState { get; }
        public global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::Dock.Model.Core.IDockManager> IDockManager { get; }
        public global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::Dock.Model.Core.IDockWindow> IDockWindow { get; }
        public global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::Dock.Model.Core.IFactory> IFactory { get; }
        public global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::Dock.Model.Core.IHostWindow> IHostWindow { get; }
        public global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::Dock.Model.Core.IHostWindowState> IHostWindowState { get; }
        public global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::Dock.Model.Core.MdiWindowState> MdiWindowState { get; }
        public global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::Dock.Model.Core.Orientation> Orientation { get; }
        public global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::Dock.Model.Core.PinnedDockDisplayMode> PinnedDockDisplayMode { get; }
        public global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::GalmeLia.App.Docks.Layout.DocksDockWindow> DocksDockWindow { get; }
        public global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::GalmeLia.App.Docks.Layout.DocksDocumentDock> DocksDocumentDock { get; }
        public global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::GalmeLia.App.Docks.Layout.DocksProportionalDock> DocksProportionalDock { get; }
        // DocksRootDock is one of the concrete layout classes. Concrete classes resolve only by
        // exact type in the resolver, so a subclass of DocksRootDock would not match this entry.
        public global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::GalmeLia.App.Docks.Layout.DocksRootDock> DocksRootDock { get; }
        public global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::GalmeLia.App.Docks.Layout.DocksSplitter> DocksSplitter { get; }
        public global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::GalmeLia.App.Docks.Layout.DocksToolDock> DocksToolDock { get; }
        public global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::GalmeLia.App.Docks.Panels.ChartPanel> ChartPanel { get; }
        public global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::GalmeLia.App.Docks.Panels.EventsPanel> EventsPanel { get; }
        public global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::GalmeLia.App.Docks.Panels.LogPanel> LogPanel { get; }
        public global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::GalmeLia.App.Docks.Panels.OrdersPanel> OrdersPanel { get; }
        public global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::GalmeLia.App.Docks.Panels.PropertiesPanel> PropertiesPanel { get; }
        public global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::GalmeLia.App.Docks.Panels.ScannerPanel> ScannerPanel { get; }
        public global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::GalmeLia.App.Docks.Panels.TasksPanel> TasksPanel { get; }
        public global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::GalmeLia.App.Docks.Panels.WorkersPanel> WorkersPanel { get; }
        public global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::GalmeLia.App.Windows.LadderWindows.Panels.LadderBoardPanel> LadderBoardPanel { get; }
        public global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::GalmeLia.App.Windows.LadderWindows.Panels.LadderChartPanel> LadderChartPanel { get; }
        public global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::GalmeLia.App.Windows.LadderWindows.Panels.LadderMarketPanel> LadderMarketPanel { get; }
        public global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::GalmeLia.App.Windows.TennisWindows.Panels.TennisActionsPanel> TennisActionsPanel { get; }
        public global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::GalmeLia.App.Windows.TennisWindows.Panels.TennisBotPanel> TennisBotPanel { get; }
        public global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::GalmeLia.App.Windows.TennisWindows.Panels.TennisChartPanel> TennisChartPanel { get; }
        public global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::GalmeLia.App.Windows.TennisWindows.Panels.TennisLadderPanel> TennisLadderPanel { get; }
        public global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::GalmeLia.App.Windows.TennisWindows.Panels.TennisOrdersPanel> TennisOrdersPanel { get; }
        public global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::GalmeLia.App.Windows.TennisWindows.Panels.TennisPointsPanel> TennisPointsPanel { get; }
        public global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::GalmeLia.App.Windows.TennisWindows.Panels.TennisScorePanel> TennisScorePanel { get; }
        public global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::GalmeLia.App.Windows.TennisWindows.Panels.TennisTradesPanel> TennisTradesPanel { get; }
        // Typed accessor for ICommand metadata, whose construction is shown in Create_ICommand
        // directly below.
        public global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::System.Windows.Input.ICommand> ICommand { get; }
        // Builds metadata for ICommand. A matching converter in the options wins; otherwise the
        // type is described as an object with no properties and no creator.
        private global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::System.Windows.Input.ICommand> Create_ICommand(global::System.Text.Json.JsonSerializerOptions options)
        {
            // Converter check first: if any entry in options.Converters can convert ICommand, that
            // converter handles the whole value and the object description below is skipped.
            if (!TryGetTypeInfoForRuntimeCustomConverter<global::System.Windows.Input.ICommand>(options, out global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::System.Windows.Input.ICommand> jsonTypeInfo))
            {
                // No creator delegates are supplied and the property list comes only from
                // ICommandPropInit. With an empty property list, an ICommand value serialized
                // through this metadata is written as an empty JSON object.
                global::System.Text.Json.Serialization.Metadata.JsonObjectInfoValues<global::System.Windows.Input.ICommand> objectInfo = new()
                {
                    ObjectCreator = null,
                    ObjectWithParameterizedConstructorCreator = null,
                    PropertyMetadataInitializer = _ => ICommandPropInit(options),
                    ConstructorParameterMetadataInitializer = null,
                    ConstructorAttributeProviderFactory = null,
                    SerializeHandler = null
                };

                // CreateObjectInfo turns the description into JsonTypeInfo<ICommand>. The property
                // initializer is a lambda, so ICommandPropInit runs only when the library asks for
                // the properties, not at this point.
                jsonTypeInfo = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreateObjectInfo<global::System.Windows.Input.ICommand>(options, objectInfo);
                // A null NumberHandling means the type sets no number-handling rule of its own, so
                // whatever the options specify applies.
                jsonTypeInfo.NumberHandling = null;
            }


            // Reached on both paths, the converter path and the object path, so every result
            // records this context as the resolver that produced it.
            jsonTypeInfo.OriginatingResolver = this;
            return jsonTypeInfo;
        }
        // Property list for ICommand. It is deliberately empty, so no member of a command object
        // takes part in serialization.
        private static global::System.Text.Json.Serialization.Metadata.JsonPropertyInfo[] ICommandPropInit(global::System.Text.Json.JsonSerializerOptions options)
        {
            // Collection expression with no elements; the result is a zero-length array, not null.
            global::System.Text.Json.Serialization.Metadata.JsonPropertyInfo[] properties = 
            [
            ];

            return properties;
        }

        // Lazy accessor: the first read asks the options for int metadata and stores it in _Int32,
        // and later reads return the stored instance. The options route the request to this
        // context's resolver, which ends in Create_Int32.
        public global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<int> Int32
        {
            // The cast holds because the options return metadata built for the exact Type
            // requested, here int, which is JsonTypeInfo<int>.
            get => _Int32 ??= (global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<int>)Options.GetTypeInfo(typeof(int));
        }

        // Int32 metadata. It uses the library's built-in Int32Converter unless a registered
        // converter claims int first.
        private global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<int> Create_Int32(global::System.Text.Json.JsonSerializerOptions options)
        {
            // Example: if options.Converters holds only a JsonStringEnumConverter, its
            // CanConvert(typeof(int)) is false because int is not an enum. The helper then returns
            // false and the built-in converter below is used.
            if (!TryGetTypeInfoForRuntimeCustomConverter<int>(options, out global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<int> jsonTypeInfo))
            {
                // CreateValueInfo describes int as a value handled entirely by one converter, with
                // no property list.
                jsonTypeInfo = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreateValueInfo<int>(options, global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.Int32Converter);
            }

            // Stamp this context as the origin, the same as in every other Create_ method.
            jsonTypeInfo.OriginatingResolver = this;
            return jsonTypeInfo;
        }

        // Lazy accessor for object metadata, filled on first read through the options in the same
        // way as Int32.
        public global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<object> Object
        {
            // The first read goes through Options.GetTypeInfo, and therefore through the options'
            // cache, so the same options instance hands back its own metadata object.
            get => _Object ??= (global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<object>)Options.GetTypeInfo(typeof(object));
        }

        // Metadata for System.Object, used for values declared as object.
        private global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<object> Create_Object(global::System.Text.Json.JsonSerializerOptions options)
        {
            // A converter in the options that accepts typeof(object) replaces the library's
            // ObjectConverter for every object-typed value.
            if (!TryGetTypeInfoForRuntimeCustomConverter<object>(options, out global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<object> jsonTypeInfo))
            {
                // ObjectConverter is the library's handler for values whose declared type is
                // object.
                jsonTypeInfo = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreateValueInfo<object>(options, global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.ObjectConverter);
            }

            jsonTypeInfo.OriginatingResolver = this;
            return jsonTypeInfo;
        }

        // Lazy accessor for string metadata, built the same way as Int32 and Object.
        public global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<string> String
        {
            get => _String ??= (global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<string>)Options.GetTypeInfo(typeof(string));
        }

        // String metadata, using the library's StringConverter unless a registered converter
        // claims string.
        private global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<string> Create_String(global::System.Text.Json.JsonSerializerOptions options)
        {
            // Converter lookup follows list order, so a string converter placed earlier in
            // options.Converters overrides the default here.
            if (!TryGetTypeInfoForRuntimeCustomConverter<string>(options, out global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<string> jsonTypeInfo))
            {
                // Value metadata backed by the library's StringConverter.
                jsonTypeInfo = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreateValueInfo<string>(options, global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.StringConverter);
            }

            jsonTypeInfo.OriginatingResolver = this;
            return jsonTypeInfo;
        }

        // The library uses these options as the template when the parameterless constructor is
        // used and Options is first read. It is the shared s_defaultOptions.
        protected override global::System.Text.Json.JsonSerializerOptions GeneratedSerializerOptions { get; } = s_defaultOptions;
        // Passing null leaves the options unset at construction; the base class creates them later
        // from GeneratedSerializerOptions when they are first needed.
        public DockSerializerGeneratedJsonContext() : base(null)
        {
        }

        // The given options are handed to the base class, which links them to this context as
        // their resolver. Callers should pass options they have not already used with another
        // resolver.
        public DockSerializerGeneratedJsonContext(global::System.Text.Json.JsonSerializerOptions options) : base(options)
        {
        }

        // Returns true with value-style metadata when some registered converter accepts
        // TJsonMetadataType; otherwise returns false with a null out value. Every Create_ method
        // shown calls it before building default metadata.
        private static bool TryGetTypeInfoForRuntimeCustomConverter<TJsonMetadataType>(global::System.Text.Json.JsonSerializerOptions options, out global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<TJsonMetadataType> jsonTypeInfo)
        {
            // The Type object is taken from the generic argument, so the converter search matches
            // the exact type being built, not a base type.
            global::System.Text.Json.Serialization.JsonConverter? converter = GetRuntimeConverterForType(typeof(TJsonMetadataType), options);
            if (converter is not null)
            {
                // The found converter handles the whole value, so nothing is described about the
                // type's members.
                jsonTypeInfo = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreateValueInfo<TJsonMetadataType>(options, converter);
                return true;
            }

            // On a miss the out value is null; callers only read it after a false result has sent
            // them to build their own metadata.
            jsonTypeInfo = null;
            return false;
        }

        // Linear scan of options.Converters that returns the first converter accepting the type,
        // already expanded if it is a factory, or null if none accepts it.
        private static global::System.Text.Json.Serialization.JsonConverter? GetRuntimeConverterForType(global::System.Type type, global::System.Text.Json.JsonSerializerOptions options)
        {
            // Index-based loop in list order: earlier converters take precedence, so with [A, B]
            // where both accept the type, A wins.
            for (int i = 0; i < options.Converters.Count; i++)
            {
                global::System.Text.Json.Serialization.JsonConverter? converter = options.Converters[i];
                // The null-conditional test skips null entries instead of throwing, and '== true'
                // treats both null and false as no match.
                if (converter?.CanConvert(type) == true)
                {
                    // CanConvert was just checked, so validation is switched off to avoid calling
                    // it twice.
                    return ExpandConverter(type, converter, options, validateCanConvert: false);
                }
            }

            // Null here makes TryGetTypeInfoForRuntimeCustomConverter fall back to default
            // metadata.
            return null;
        }

        // Resolves a converter to a concrete one for the given type. A factory is asked to create
        // the real converter, and a factory result that is null or another factory is rejected.
        private static global::System.Text.Json.Serialization.JsonConverter ExpandConverter(global::System.Type type, global::System.Text.Json.Serialization.JsonConverter converter, global::System.Text.Json.JsonSerializerOptions options, bool validateCanConvert = true)
        {
            // Optional compatibility check for callers that have not already tested CanConvert;
            // the scan above skips it.
            if (validateCanConvert && !converter.CanConvert(type))
            {
                throw new global::System.InvalidOperationException(string.Format("The converter '{0}' is not compatible with the type '{1}'.", converter.GetType(), type));
            }

            // JsonStringEnumConverter is one well-known factory. For an enum type it must produce
            // a converter specific to that enum before metadata can use it.
            if (converter is global::System.Text.Json.Serialization.JsonConverterFactory factory)
            {
                // CreateConverter gets the same options, so the produced converter can look up
                // settings or nested metadata from them.
                converter = factory.CreateConverter(type, options);
                // A factory result must be a usable converter. A null or nested factory cannot
                // serve as the value handler for CreateValueInfo, so it fails here with an error
                // message.
                if (converter is null || converter is global::System.Text.Json.Serialization.JsonConverterFactory)
                {
                    throw new global::System.InvalidOperationException(string.Format("The converter '{0}' cannot return null or a JsonConverterFactory instance.", factory.GetType()));
                }
            }

            // Either the original non-factory converter or the one the factory produced.
            return converter;
        }
        // Public lookup by Type. It defers to the options, which cache metadata per type and ask
        // their resolver, in this case the explicit implementation below, on a miss.
        public override global::System.Text.Json.Serialization.Metadata.JsonTypeInfo GetTypeInfo(global::System.Type type)
        {
            // TryGetTypeInfo is used instead of GetTypeInfo, so an unsupported type leaves
            // jsonTypeInfo null instead of throwing.
            Options.TryGetTypeInfo(type, out global::System.Text.Json.Serialization.Metadata.JsonTypeInfo? jsonTypeInfo);
            // Null for any type the resolver below does not recognise.
            return jsonTypeInfo;
        }

        // Resolver entry point used by the options. It compares the requested type for exact
        // equality against a fixed list and calls the matching Create_ method, passing the options
        // along. Base types, derived types and other collection shapes do not match, and each
        // Nullable<T> has its own entry.
        global::System.Text.Json.Serialization.Metadata.JsonTypeInfo? global::System.Text.Json.Serialization.Metadata.IJsonTypeInfoResolver.GetTypeInfo(global::System.Type type, global::System.Text.Json.JsonSerializerOptions options)
        {
            // Primitives come first. Boolean and Nullable<Boolean> are distinct Type objects, so
            // each needs its own branch.
            if (type == typeof(global::System.Boolean))
            {
                return Create_Boolean(options);
            }

            if (type == typeof(global::System.Nullable<global::System.Boolean>))
            {
                return Create_NullableBoolean(options);
            }

            if (type == typeof(global::System.Double))
            {
                return Create_Double(options);
            }

            // Dock model interfaces from here on. A request for one of these interfaces matches
            // only that exact interface type, not a class that implements it.
            if (type == typeof(global::Dock.Model.Controls.IDocumentTemplate))
            {
                return Create_IDocumentTemplate(options);
            }

            if (type == typeof(global::Dock.Model.Controls.IRootDock))
            {
                return Create_IRootDock(options);
            }

            if (type == typeof(global::Dock.Model.Controls.IToolDock))
            {
                return Create_IToolDock(options);
            }

            if (type == typeof(global::Dock.Model.Controls.IToolTemplate))
            {
                return Create_IToolTemplate(options);
            }

            // Model enums follow. Whether an enum is written as a number or a name depends on its
            // Create_ method and any converter registered in the options.
            if (type == typeof(global::Dock.Model.Core.Alignment))
            {
                return Create_Alignment(options);
            }

            if (type == typeof(global::Dock.Model.Core.DockCapability))
            {
                return Create_DockCapability(options);
            }

            if (type == typeof(global::Dock.Model.Core.DockCapabilityEvaluation))
            {
                return Create_DockCapabilityEvaluation(options);
            }

            if (type == typeof(global::Dock.Model.Core.DockCapabilityOverrides))
            {
                return Create_DockCapabilityOverrides(options);
            }

            if (type == typeof(global::Dock.Model.Core.DockCapabilityPolicy))
            {
                return Create_DockCapabilityPolicy(options);
            }

            if (type == typeof(global::Dock.Model.Core.DockCapabilityValueSource))
            {
                return Create_DockCapabilityValueSource(options);
            }

            if (type == typeof(global::Dock.Model.Core.DockFloatingWindowHostMode))
            {
                return Create_DockFloatingWindowHostMode(options);
            }

            if (type == typeof(global::Dock.Model.Core.DockingWindowState))
            {
                return Create_DockingWindowState(options);
            }

            if (type == typeof(global::Dock.Model.Core.DockMode))
            {
                return Create_DockMode(options);
            }

            if (type == typeof(global::Dock.Model.Core.DockOperationMask))
            {
                return Create_DockOperationMask(options);
            }

            // DockPoint and DockRect are model structs. DockRect also has a separate
            // Nullable<DockRect> entry below.
            if (type == typeof(global::Dock.Model.Core.DockPoint))
            {
                return Create_DockPoint(options);
            }

            if (type == typeof(global::Dock.Model.Core.DockRect))
            {
                return Create_DockRect(options);
            }

            // A DockRect? property asks for Nullable<DockRect>, which does not equal
            // typeof(DockRect) and so would fall through without this branch.
            if (type == typeof(global::System.Nullable<global::Dock.Model.Core.DockRect>))
            {
                return Create_NullableDockRect(options);
            }

            if (type == typeof(global::Dock.Model.Core.DockWindowOwnerMode))
            {
                return Create_DockWindowOwnerMode(options);
            }

            if (type == typeof(global::Dock.Model.Core.DockWindowState))
            {
                return Create_DockWindowState(options);
            }

            if (type == typeof(global::Dock.Model.Core.DocumentCloseButtonShowMode))
            {
                return Create_DocumentCloseButtonShowMode(options);
            }

            if (type == typeof(global::Dock.Model.Core.DocumentLayoutMode))
            {
                return Create_DocumentLayoutMode(options);
            }

            if (type == typeof(global::Dock.Model.Core.DocumentTabLayout))
            {
                return Create_DocumentTabLayout(options);
            }

            if (type == typeof(global::Dock.Model.Core.GlobalDockTrackingState))
            {
                return Create_GlobalDockTrackingState(options);
            }

            if (type == typeof(global::Dock.Model.Core.GripMode))
            {
                return Create_GripMode(options);
            }

            if (type == typeof(global::Dock.Model.Core.IDock))
            {
                return Create_IDock(options);
            }

            if (type == typeof(global::Dock.Model.Core.IDockable))
            {
                return Create_IDockable(options);
            }

            if (type == typeof(global::Dock.Model.Core.IDockableControl))
            {
                return Create_IDockableControl(options);
            }

            if (type == typeof(global::Dock.Model.Core.IDockControl))
            {
                return Create_IDockControl(options);
            }

            if (type == typeof(global::Dock.Model.Core.IDockControlState))
            {
                return Create_IDockControlState(options);
            }

            if (type == typeof(global::Dock.Model.Core.IDockManager))
            {
                return Create_IDockManager(options);
            }

            if (type == typeof(global::Dock.Model.Core.IDockWindow))
            {
                return Create_IDockWindow(options);
            }

            if (type == typeof(global::Dock.Model.Core.IFactory))
            {
                return Create_IFactory(options);
            }

            if (type == typeof(global::Dock.Model.Core.IHostWindow))
            {
                return Create_IHostWindow(options);
            }

            if (type == typeof(global::Dock.Model.Core.IHostWindowState))
            {
                return Create_IHostWindowState(options);
            }

            if (type == typeof(global::Dock.Model.Core.MdiWindowState))
            {
                return Create_MdiWindowState(options);
            }

            if (type == typeof(global::Dock.Model.Core.Orientation))
            {
                return Create_Orientation(options);
            }

            if (type == typeof(global::Dock.Model.Core.PinnedDockDisplayMode))
            {
                return Create_PinnedDockDisplayMode(options);
            }

            // The nullable form of PinnedDockDisplayMode has its own entry for the same reason as
            // Nullable<DockRect>.
            if (type == typeof(global::System.Nullable<global::Dock.Model.Core.PinnedDockDisplayMode>))
            {
                return Create_NullablePinnedDockDisplayMode(options);
            }

            // Concrete layout classes start here. Only these exact classes match, so a subclass
            // would reach the final null return.
            if (type == typeof(global::GalmeLia.App.Docks.Layout.DocksDockWindow))
            {
                return Create_DocksDockWindow(options);
            }

            if (type == typeof(global::GalmeLia.App.Docks.Layout.DocksDocumentDock))
            {
                return Create_DocksDocumentDock(options);
            }

            if (type == typeof(global::GalmeLia.App.Docks.Layout.DocksProportionalDock))
            {
                return Create_DocksProportionalDock(options);
            }

            if (type == typeof(global::GalmeLia.App.Docks.Layout.DocksRootDock))
            {
                return Create_DocksRootDock(options);
            }

            if (type == typeof(global::GalmeLia.App.Docks.Layout.DocksSplitter))
            {
                return Create_DocksSplitter(options);
            }

            if (type == typeof(global::GalmeLia.App.Docks.Layout.DocksToolDock))
            {
                return Create_DocksToolDock(options);
            }

            // Concrete panel classes follow. Each one is matched only by its exact type.
            if (type == typeof(global::GalmeLia.App.Docks.Panels.ChartPanel))
            {
                return Create_ChartPanel(options);
            }

            if (type == typeof(global::GalmeLia.App.Docks.Panels.EventsPanel))
            {
                return Create_EventsPanel(options);
            }

            if (type == typeof(global::GalmeLia.App.Docks.Panels.LogPanel))
            {
                return Create_LogPanel(options);
            }

            if (type == typeof(global::GalmeLia.App.Docks.Panels.OrdersPanel))
            {
                return Create_OrdersPanel(options);
            }

            if (type == typeof(global::GalmeLia.App.Docks.Panels.PropertiesPanel))
            {
                return Create_PropertiesPanel(options);
            }

            if (type == typeof(global::GalmeLia.App.Docks.Panels.ScannerPanel))
            {
                return Create_ScannerPanel(options);
            }

            if (type == typeof(global::GalmeLia.App.Docks.Panels.TasksPanel))
            {
                return Create_TasksPanel(options);
            }

            if (type == typeof(global::GalmeLia.App.Docks.Panels.WorkersPanel))
            {
                return Create_WorkersPanel(options);
            }

            if (type == typeof(global::GalmeLia.App.Windows.LadderWindows.Panels.LadderBoardPanel))
            {
                return Create_LadderBoardPanel(options);
            }

            if (type == typeof(global::GalmeLia.App.Windows.LadderWindows.Panels.LadderChartPanel))
            {
                return Create_LadderChartPanel(options);
            }

            if (type == typeof(global::GalmeLia.App.Windows.LadderWindows.Panels.LadderMarketPanel))
            {
                return Create_LadderMarketPanel(options);
            }

            if (type == typeof(global::GalmeLia.App.Windows.TennisWindows.Panels.TennisActionsPanel))
            {
                return Create_TennisActionsPanel(options);
            }

            if (type == typeof(global::GalmeLia.App.Windows.TennisWindows.Panels.TennisBotPanel))
            {
                return Create_TennisBotPanel(options);
            }

            if (type == typeof(global::GalmeLia.App.Windows.TennisWindows.Panels.TennisChartPanel))
            {
                return Create_TennisChartPanel(options);
            }

            if (type == typeof(global::GalmeLia.App.Windows.TennisWindows.Panels.TennisLadderPanel))
            {
                return Create_TennisLadderPanel(options);
            }

            if (type == typeof(global::GalmeLia.App.Windows.TennisWindows.Panels.TennisOrdersPanel))
            {
                return Create_TennisOrdersPanel(options);
            }

            if (type == typeof(global::GalmeLia.App.Windows.TennisWindows.Panels.TennisPointsPanel))
            {
                return Create_TennisPointsPanel(options);
            }

            if (type == typeof(global::GalmeLia.App.Windows.TennisWindows.Panels.TennisScorePanel))
            {
                return Create_TennisScorePanel(options);
            }

            if (type == typeof(global::GalmeLia.App.Windows.TennisWindows.Panels.TennisTradesPanel))
            {
                return Create_TennisTradesPanel(options);
            }

            // Dictionary entries cover concrete Dictionary<,> as well as IDictionary<,> shapes,
            // with each exact generic instantiation listed once.
            if (type == typeof(global::System.Collections.Generic.Dictionary<global::System.String, global::System.Func<global::Dock.Model.Core.IHostWindow>>))
            {
                return Create_DictionaryStringFuncIHostWindow(options);
            }

            if (type == typeof(global::System.Collections.Generic.Dictionary<global::System.String, global::System.Func<global::System.Object>>))
            {
                return Create_DictionaryStringFuncObject(options);
            }

            if (type == typeof(global::System.Collections.Generic.IDictionary<global::Dock.Model.Core.IDockable, global::Dock.Model.Core.IDockableControl>))
            {
                return Create_IDictionaryIDockableIDockableControl(options);
            }

            if (type == typeof(global::System.Collections.Generic.IDictionary<global::Dock.Model.Core.IDockable, global::System.Object>))
            {
                return Create_IDictionaryIDockableObject(options);
            }

            if (type == typeof(global::System.Collections.Generic.IDictionary<global::System.String, global::System.Func<global::Dock.Model.Core.IDockable>>))
            {
                return Create_IDictionaryStringFuncIDockable(options);
            }

            // List entries are for the IList<T> interface types themselves. A request for
            // List<IDockable> does not equal IList<IDockable> and is not matched here.
            if (type == typeof(global::System.Collections.Generic.IList<global::Dock.Model.Core.IDockable>))
            {
                return Create_IListIDockable(options);
            }

            if (type == typeof(global::System.Collections.Generic.IList<global::Dock.Model.Core.IDockControl>))
            {
                return Create_IListIDockControl(options);
            }

            if (type == typeof(global::System.Collections.Generic.IList<global::Dock.Model.Core.IDockWindow>))
            {
                return Create_IListIDockWindow(options);
            }

            if (type == typeof(global::System.Collections.Generic.IList<global::Dock.Model.Core.IHostWindow>))
            {
                return Create_IListIHostWindow(options);
            }

            // Delegate types have their own entries, so requests for these exact Func types are
            // answered.
            if (type == typeof(global::System.Func<global::Dock.Model.Core.IDockable>))
            {
                return Create_FuncIDockable(options);
            }

            if (type == typeof(global::System.Func<global::Dock.Model.Core.IHostWindow>))
            {
                return Create_FuncIHostWindow(options);
            }

            if (type == typeof(global::System.Func<global::System.Object>))
            {
                return Create_FuncObject(options);
            }

            // ICommand dispatches to Create_ICommand, which describes it as an object with no
            // properties unless a converter claims it.
            if (type == typeof(global::System.Windows.Input.ICommand))
            {
                return Create_ICommand(options);
            }

            // Int32, Object and String are checked last. They are the types whose lazy accessors
            // above trigger these branches through the options.
            if (type == typeof(global::System.Int32))
            {
                return Create_Int32(options);
            }

            if (type == typeof(global::System.Object))
            {
                return Create_Object(options);
            }

            if (type == typeof(global::System.String))
            {
                return Create_String(options);
            }

            // No exact match: returning null tells the options this resolver has no metadata, and
            // GetTypeInfo(Type) above then also returns null.
            return null;
        }

        // Shared instance created once. Its options are a fresh copy of s_defaultOptions, passed
        // to the base constructor so that the copy, not the shared template, is linked to this
        // context.
        public static DockSerializerGeneratedJsonContext Default { get; } = new DockSerializerGeneratedJsonContext(new JsonSerializerOptions(s_defaultOptions));
    }
}
