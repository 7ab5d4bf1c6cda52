/*
 * Builds the System.Text.Json property metadata for DocumentDock, so the serializer can read and
 * write it without finding its members through reflection. DocksDocumentDockPropInit fills a fixed
 * 64-slot array, and by default that order is the order the keys are written. Slots 0 to 11 hold
 * the twelve members declared on DocumentDock, slots 12 to 26 the fifteen from DockBase, and slots
 * 27 to 63 the thirty-seven from DockableBase. Each slot pairs a static getter with a static
 * setter where one exists, both casting the boxed instance to the declaring type. Converters,
 * naming, ignore rules and number handling are all left to the JsonSerializerOptions passed in.
 */
using System;
using System.Reflection;

namespace Dock.Serializer.SystemTextJson
{
    internal sealed partial class DockSerializerGeneratedJsonContext:
        global::System.Text.Json.Serialization.JsonSerializerContext,
        global::System.Text.Json.Serialization.Metadata.IJsonTypeInfoResolver
    {
        #region PropertyNames
        /// <summary>
        /// Builds and returns a new array on every call and caches nothing. Each options instance
        /// that asks for DocumentDock metadata therefore gets its own JsonPropertyInfo objects,
        /// bound to those options. The options reach every CreatePropertyInfo call, and every slot
        /// leaves Converter null, so all converters are resolved from these options. Every index
        /// from 0 to 63 is assigned exactly once, so the returned array has no null entries.
        /// </summary>
        private static global::System.Text.Json.Serialization.Metadata.JsonPropertyInfo[] DocksDocumentDockPropInit(global::System.Text.Json.JsonSerializerOptions options)
        {
            // The length must equal the number of slots filled below: exactly 64, at indices 0
            // through 63. If a property is added without growing the array, the assignment past
            // the end throws IndexOutOfRangeException. If one is removed without shrinking it, a
            // null entry is left in the result.
            var properties = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfo[64];

            // Slot 0 is CanCreateDocument, a bool declared on DocumentDock itself. Because
            // Converter is null, the type argument bool is what the options use to pick the
            // converter for this value.
            var info0 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<bool>
            {
                // IsProperty and IsPublic mark a public instance property rather than a field.
                // HasJsonInclude false means the member is included for being public, not because
                // an attribute forces it. IsExtensionData false keeps it from collecting unmatched
                // JSON keys.
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::Dock.Model.Mvvm.Controls.DocumentDock),
                Converter = null,
                Getter = static obj => ((global::Dock.Model.Mvvm.Controls.DocumentDock)obj).CanCreateDocument,
                Setter = static (obj, value) => ((global::Dock.Model.Mvvm.Controls.DocumentDock)obj).CanCreateDocument = value,
                IgnoreCondition = default,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = default,
                PropertyName = "CanCreateDocument",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(global::Dock.Model.Mvvm.Controls.DocumentDock).GetProperty("CanCreateDocument", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, binder: null, typeof(bool), Array.Empty<Type>(), modifiers: null),
            };
            // JsonPropertyName is null, so the written key is PropertyName run through the
            // options' naming policy. With a camel-case policy, slot 0 is written as
            // canCreateDocument; with no policy it stays CanCreateDocument.
            properties[0] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<bool>(options, info0);

            // Slot 1 is CreateDocument, whose declared type is the ICommand interface. The
            // serializer uses ICommand metadata for it, not metadata for whatever class the
            // command object is at run time.
            var info1 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<global::System.Windows.Input.ICommand>
            {
                // IsVirtual false records that this property is not overridable. The serializer
                // consults this flag when two members in the hierarchy share the same name.
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::Dock.Model.Mvvm.Controls.DocumentDock),
                Converter = null,
                Getter = static obj => ((global::Dock.Model.Mvvm.Controls.DocumentDock)obj).CreateDocument,
                Setter = static (obj, value) => ((global::Dock.Model.Mvvm.Controls.DocumentDock)obj).CreateDocument = value,
                IgnoreCondition = default,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = default,
                PropertyName = "CreateDocument",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(global::Dock.Model.Mvvm.Controls.DocumentDock).GetProperty("CreateDocument", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, binder: null, typeof(global::System.Windows.Input.ICommand), Array.Empty<Type>(), modifiers: null),
            };
            // The setter assigns whatever the reader produced. A JSON null in this position
            // therefore replaces CreateDocument with null, unless the options' ignore rules skip
            // null values on reading.
            properties[1] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<global::System.Windows.Input.ICommand>(options, info1);

            // Slot 2 is CascadeDocuments, another ICommand on DocumentDock. Slots 1 through 5 all
            // share that declared type, so one converter registered for ICommand in the options
            // governs all five alike.
            var info2 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<global::System.Windows.Input.ICommand>
            {
                // The Getter and Setter are static lambdas that capture nothing, so a single
                // delegate can serve every instance. Each casts the boxed object to DocumentDock,
                // and that cast throws InvalidCastException if the instance passed in is not one.
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::Dock.Model.Mvvm.Controls.DocumentDock),
                Converter = null,
                Getter = static obj => ((global::Dock.Model.Mvvm.Controls.DocumentDock)obj).CascadeDocuments,
                Setter = static (obj, value) => ((global::Dock.Model.Mvvm.Controls.DocumentDock)obj).CascadeDocuments = value,
                IgnoreCondition = default,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = default,
                PropertyName = "CascadeDocuments",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(global::Dock.Model.Mvvm.Controls.DocumentDock).GetProperty("CascadeDocuments", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, binder: null, typeof(global::System.Windows.Input.ICommand), Array.Empty<Type>(), modifiers: null),
            };
            // Stored as the third entry. With no order attributes involved, array order is the
            // order keys appear in the output, so CascadeDocuments is written after CreateDocument
            // and before TileDocumentsHorizontal.
            properties[2] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<global::System.Windows.Input.ICommand>(options, info2);

            // Slot 3 is TileDocumentsHorizontal, an ICommand read through DocumentDock's getter
            // and written back through its setter.
            var info3 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<global::System.Windows.Input.ICommand>
            {
                // IgnoreCondition default defers to the options' DefaultIgnoreCondition. With
                // WhenWritingNull there, a null TileDocumentsHorizontal is left out of the output;
                // with the default Never, it is written as null.
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::Dock.Model.Mvvm.Controls.DocumentDock),
                Converter = null,
                Getter = static obj => ((global::Dock.Model.Mvvm.Controls.DocumentDock)obj).TileDocumentsHorizontal,
                Setter = static (obj, value) => ((global::Dock.Model.Mvvm.Controls.DocumentDock)obj).TileDocumentsHorizontal = value,
                IgnoreCondition = default,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = default,
                PropertyName = "TileDocumentsHorizontal",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(global::Dock.Model.Mvvm.Controls.DocumentDock).GetProperty("TileDocumentsHorizontal", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, binder: null, typeof(global::System.Windows.Input.ICommand), Array.Empty<Type>(), modifiers: null),
            };
            // Slot 3 takes the same ICommand metadata as slots 1, 2, 4 and 5; only the accessors
            // and the name differ.
            properties[3] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<global::System.Windows.Input.ICommand>(options, info3);

            // Slot 4 is TileDocumentsVertical, the ICommand counterpart of slot 3, also declared
            // on DocumentDock.
            var info4 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<global::System.Windows.Input.ICommand>
            {
                // NumberHandling default defers to the options' NumberHandling. That setting
                // matters for numeric members such as slots 17 and 35–47 and has nothing to act on
                // for an ICommand value.
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::Dock.Model.Mvvm.Controls.DocumentDock),
                Converter = null,
                Getter = static obj => ((global::Dock.Model.Mvvm.Controls.DocumentDock)obj).TileDocumentsVertical,
                Setter = static (obj, value) => ((global::Dock.Model.Mvvm.Controls.DocumentDock)obj).TileDocumentsVertical = value,
                IgnoreCondition = default,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = default,
                PropertyName = "TileDocumentsVertical",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(global::Dock.Model.Mvvm.Controls.DocumentDock).GetProperty("TileDocumentsVertical", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, binder: null, typeof(global::System.Windows.Input.ICommand), Array.Empty<Type>(), modifiers: null),
            };
            // Stored before RestoreDocuments, so in default key order the two tiling commands are
            // written side by side.
            properties[4] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<global::System.Windows.Input.ICommand>(options, info4);

            // Slot 5 is RestoreDocuments, the last of the five ICommand members declared on
            // DocumentDock.
            var info5 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<global::System.Windows.Input.ICommand>
            {
                // AttributeProviderFactory is a static delegate, so no reflection runs while this
                // array is built. When attributes are asked for, it looks up RestoreDocuments on
                // DocumentDock by name, public or not, instance only, with return type ICommand
                // and no index parameters. GetProperty yields null when nothing matches.
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::Dock.Model.Mvvm.Controls.DocumentDock),
                Converter = null,
                Getter = static obj => ((global::Dock.Model.Mvvm.Controls.DocumentDock)obj).RestoreDocuments,
                Setter = static (obj, value) => ((global::Dock.Model.Mvvm.Controls.DocumentDock)obj).RestoreDocuments = value,
                IgnoreCondition = default,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = default,
                PropertyName = "RestoreDocuments",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(global::Dock.Model.Mvvm.Controls.DocumentDock).GetProperty("RestoreDocuments", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, binder: null, typeof(global::System.Windows.Input.ICommand), Array.Empty<Type>(), modifiers: null),
            };
            // If RestoreDocuments is renamed on DocumentDock, the getter and setter stop
            // compiling. The name strings in PropertyName and in the reflection lookup would not
            // be caught that way and must be changed by hand.
            properties[5] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<global::System.Windows.Input.ICommand>(options, info5);

            // Slot 6 is DocumentFactory, typed as Func<IDockable>, a delegate type. The converter
            // the options resolve for Func<IDockable> alone decides what, if anything, is written
            // or read for it.
            var info6 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<global::System.Func<global::Dock.Model.Core.IDockable>>
            {
                // Unlike the ICommand slots before it, the type argument here is a generic
                // delegate. The reflection lookup must match the exact closed type Func<IDockable>
                // to find the property.
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::Dock.Model.Mvvm.Controls.DocumentDock),
                Converter = null,
                Getter = static obj => ((global::Dock.Model.Mvvm.Controls.DocumentDock)obj).DocumentFactory,
                Setter = static (obj, value) => ((global::Dock.Model.Mvvm.Controls.DocumentDock)obj).DocumentFactory = value,
                IgnoreCondition = default,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = default,
                PropertyName = "DocumentFactory",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(global::Dock.Model.Mvvm.Controls.DocumentDock).GetProperty("DocumentFactory", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, binder: null, typeof(global::System.Func<global::Dock.Model.Core.IDockable>), Array.Empty<Type>(), modifiers: null),
            };
            // Both a getter and a setter are supplied, so this member takes part in reading as
            // well as writing.
            properties[6] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<global::System.Func<global::Dock.Model.Core.IDockable>>(options, info6);

            // Slot 7 is EnableWindowDrag, the second bool declared on DocumentDock. The bool
            // converter accepts only the JSON tokens true and false, so a string "true" in the
            // input fails to read.
            var info7 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<bool>
            {
                // The accessors cast to DocumentDock, as in slots 0 to 11. From slot 12 on, the
                // cast target changes to a base type.
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::Dock.Model.Mvvm.Controls.DocumentDock),
                Converter = null,
                Getter = static obj => ((global::Dock.Model.Mvvm.Controls.DocumentDock)obj).EnableWindowDrag,
                Setter = static (obj, value) => ((global::Dock.Model.Mvvm.Controls.DocumentDock)obj).EnableWindowDrag = value,
                IgnoreCondition = default,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = default,
                PropertyName = "EnableWindowDrag",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(global::Dock.Model.Mvvm.Controls.DocumentDock).GetProperty("EnableWindowDrag", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, binder: null, typeof(bool), Array.Empty<Type>(), modifiers: null),
            };
            // Stored next to LayoutMode, so in default key order the window-drag flag is written
            // just before the three DocumentDock settings that follow.
            properties[7] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<bool>(options, info7);

            // Slot 8 is LayoutMode, typed DocumentLayoutMode. How the value is spelled in JSON
            // depends entirely on the converter the options resolve for DocumentLayoutMode.
            var info8 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<global::Dock.Model.Core.DocumentLayoutMode>
            {
                // The getter and setter pass the DocumentLayoutMode value straight through, with
                // no conversion or range check.
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::Dock.Model.Mvvm.Controls.DocumentDock),
                Converter = null,
                Getter = static obj => ((global::Dock.Model.Mvvm.Controls.DocumentDock)obj).LayoutMode,
                Setter = static (obj, value) => ((global::Dock.Model.Mvvm.Controls.DocumentDock)obj).LayoutMode = value,
                IgnoreCondition = default,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = default,
                PropertyName = "LayoutMode",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(global::Dock.Model.Mvvm.Controls.DocumentDock).GetProperty("LayoutMode", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, binder: null, typeof(global::Dock.Model.Core.DocumentLayoutMode), Array.Empty<Type>(), modifiers: null),
            };
            // A DocumentLayoutMode value read from JSON goes directly into the setter, so the
            // setter is the only place that sees it on arrival.
            properties[8] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<global::Dock.Model.Core.DocumentLayoutMode>(options, info8);

            // Slot 9 is TabsLayout, typed DocumentTabLayout and declared on DocumentDock. The
            // property name differs from its type name, and PropertyName here is TabsLayout, the
            // name of the property.
            var info9 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<global::Dock.Model.Core.DocumentTabLayout>
            {
                // The reflection lookup names DocumentTabLayout as the return type. A property
                // called TabsLayout with any other type would not be matched, and null would come
                // back.
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::Dock.Model.Mvvm.Controls.DocumentDock),
                Converter = null,
                Getter = static obj => ((global::Dock.Model.Mvvm.Controls.DocumentDock)obj).TabsLayout,
                Setter = static (obj, value) => ((global::Dock.Model.Mvvm.Controls.DocumentDock)obj).TabsLayout = value,
                IgnoreCondition = default,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = default,
                PropertyName = "TabsLayout",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(global::Dock.Model.Mvvm.Controls.DocumentDock).GetProperty("TabsLayout", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, binder: null, typeof(global::Dock.Model.Core.DocumentTabLayout), Array.Empty<Type>(), modifiers: null),
            };
            // Stored as slot 9 with its own DocumentTabLayout metadata, taken from the options
            // like every other member type.
            properties[9] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<global::Dock.Model.Core.DocumentTabLayout>(options, info9);

            // Slot 10 is CloseButtonShowMode, typed DocumentCloseButtonShowMode, with a setter, so
            // it is restored on reading.
            var info10 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<global::Dock.Model.Core.DocumentCloseButtonShowMode>
            {
                // IsPublic true here and in every slot means each member list holds only public
                // properties. The reflection flags still include NonPublic, which does not change
                // which members appear in the array.
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::Dock.Model.Mvvm.Controls.DocumentDock),
                Converter = null,
                Getter = static obj => ((global::Dock.Model.Mvvm.Controls.DocumentDock)obj).CloseButtonShowMode,
                Setter = static (obj, value) => ((global::Dock.Model.Mvvm.Controls.DocumentDock)obj).CloseButtonShowMode = value,
                IgnoreCondition = default,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = default,
                PropertyName = "CloseButtonShowMode",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(global::Dock.Model.Mvvm.Controls.DocumentDock).GetProperty("CloseButtonShowMode", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, binder: null, typeof(global::Dock.Model.Core.DocumentCloseButtonShowMode), Array.Empty<Type>(), modifiers: null),
            };
            // Stored as the last DocumentDock member with a concrete type; slot 11 follows with a
            // member declared as object.
            properties[10] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<global::Dock.Model.Core.DocumentCloseButtonShowMode>(options, info10);

            // Slot 11 is EmptyContent, declared as object. JsonPropertyInfoValues<object?> and
            // CreatePropertyInfo<object> refer to the same runtime type, because the question mark
            // only annotates nullability.
            var info11 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<object?>
            {
                // The reflection lookup passes typeof(object), since a nullable reference
                // annotation cannot appear in typeof. The same holds for the IDockable? and
                // string? slots further down.
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::Dock.Model.Mvvm.Controls.DocumentDock),
                Converter = null,
                Getter = static obj => ((global::Dock.Model.Mvvm.Controls.DocumentDock)obj).EmptyContent,
                Setter = static (obj, value) => ((global::Dock.Model.Mvvm.Controls.DocumentDock)obj).EmptyContent = value,
                IgnoreCondition = default,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = default,
                PropertyName = "EmptyContent",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(global::Dock.Model.Mvvm.Controls.DocumentDock).GetProperty("EmptyContent", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, binder: null, typeof(object), Array.Empty<Type>(), modifiers: null),
            };
            // Because the declared type is object, writing follows the runtime type of the value.
            // Under default options, reading gives back a JsonElement rather than the original
            // object, so EmptyContent does not come back as its original type.
            properties[11] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<object>(options, info11);

            // Slot 12 starts the members declared on DockBase. From here the accessors cast to
            // DockBase, so the DocumentDock instance must derive from DockBase for these casts to
            // succeed.
            var info12 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<global::System.Collections.Generic.IList<global::Dock.Model.Core.IDockable>>
            {
                // DeclaringType switches to DockBase, and the reflection lookup below searches
                // DockBase, so attributes are read from the type where the property is declared.
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::Dock.Model.Mvvm.Core.DockBase),
                Converter = null,
                Getter = static obj => ((global::Dock.Model.Mvvm.Core.DockBase)obj).VisibleDockables,
                Setter = static (obj, value) => ((global::Dock.Model.Mvvm.Core.DockBase)obj).VisibleDockables = value,
                IgnoreCondition = default,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = default,
                PropertyName = "VisibleDockables",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(global::Dock.Model.Mvvm.Core.DockBase).GetProperty("VisibleDockables", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, binder: null, typeof(global::System.Collections.Generic.IList<global::Dock.Model.Core.IDockable>), Array.Empty<Type>(), modifiers: null),
            };
            // VisibleDockables is an IList<IDockable>. On reading, the serializer builds a new
            // List and the setter replaces the existing collection. Each element goes through
            // IDockable metadata, because the element type is the interface.
            properties[12] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<global::System.Collections.Generic.IList<global::Dock.Model.Core.IDockable>>(options, info12);

            // Slot 13 is ActiveDockable, a nullable IDockable reference. Slots 13, 14, 15, 30 and
            // 31 all hold IDockable references, and each is serialized as a nested value of its
            // own.
            var info13 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<global::Dock.Model.Core.IDockable?>
            {
                // The getter returns the reference as it is; nothing here checks that
                // ActiveDockable is one of the entries in VisibleDockables.
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::Dock.Model.Mvvm.Core.DockBase),
                Converter = null,
                Getter = static obj => ((global::Dock.Model.Mvvm.Core.DockBase)obj).ActiveDockable,
                Setter = static (obj, value) => ((global::Dock.Model.Mvvm.Core.DockBase)obj).ActiveDockable = value,
                IgnoreCondition = default,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = default,
                PropertyName = "ActiveDockable",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(global::Dock.Model.Mvvm.Core.DockBase).GetProperty("ActiveDockable", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, binder: null, typeof(global::Dock.Model.Core.IDockable), Array.Empty<Type>(), modifiers: null),
            };
            // Under default options there is no reference tracking. If ActiveDockable also appears
            // in VisibleDockables, its content is written twice, and reading creates two separate
            // objects.
            properties[13] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<global::Dock.Model.Core.IDockable>(options, info13);

            // Slot 14 is DefaultDockable, another nullable IDockable reference declared on
            // DockBase.
            var info14 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<global::Dock.Model.Core.IDockable?>
            {
                // A null DefaultDockable is written as JSON null unless the options' ignore
                // condition drops nulls, and JSON null sets it back to null.
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::Dock.Model.Mvvm.Core.DockBase),
                Converter = null,
                Getter = static obj => ((global::Dock.Model.Mvvm.Core.DockBase)obj).DefaultDockable,
                Setter = static (obj, value) => ((global::Dock.Model.Mvvm.Core.DockBase)obj).DefaultDockable = value,
                IgnoreCondition = default,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = default,
                PropertyName = "DefaultDockable",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(global::Dock.Model.Mvvm.Core.DockBase).GetProperty("DefaultDockable", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, binder: null, typeof(global::Dock.Model.Core.IDockable), Array.Empty<Type>(), modifiers: null),
            };
            // Stored with the same IDockable metadata as slots 13 and 15, so one converter or
            // polymorphism setting for IDockable in the options covers all three.
            properties[14] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<global::Dock.Model.Core.IDockable>(options, info14);

            // Slot 15 is FocusedDockable, the third IDockable reference in a row on DockBase.
            var info15 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<global::Dock.Model.Core.IDockable?>
            {
                // As with slots 13 and 14, the setter accepts any IDockable the reader builds,
                // including one unrelated to the rest of the layout.
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::Dock.Model.Mvvm.Core.DockBase),
                Converter = null,
                Getter = static obj => ((global::Dock.Model.Mvvm.Core.DockBase)obj).FocusedDockable,
                Setter = static (obj, value) => ((global::Dock.Model.Mvvm.Core.DockBase)obj).FocusedDockable = value,
                IgnoreCondition = default,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = default,
                PropertyName = "FocusedDockable",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(global::Dock.Model.Mvvm.Core.DockBase).GetProperty("FocusedDockable", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, binder: null, typeof(global::Dock.Model.Core.IDockable), Array.Empty<Type>(), modifiers: null),
            };
            // Follows ActiveDockable and DefaultDockable in key order; the DockBase bool and int
            // members come next.
            properties[15] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<global::Dock.Model.Core.IDockable>(options, info15);

            // Slot 16 is IsActive, a bool on DockBase that has both a getter and a setter, so it
            // is read back as well as written.
            var info16 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<bool>
            {
                // The cast is to DockBase rather than DocumentDock, so the same accessor would
                // work for any DockBase-derived instance passed in.
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::Dock.Model.Mvvm.Core.DockBase),
                Converter = null,
                Getter = static obj => ((global::Dock.Model.Mvvm.Core.DockBase)obj).IsActive,
                Setter = static (obj, value) => ((global::Dock.Model.Mvvm.Core.DockBase)obj).IsActive = value,
                IgnoreCondition = default,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = default,
                PropertyName = "IsActive",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(global::Dock.Model.Mvvm.Core.DockBase).GetProperty("IsActive", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, binder: null, typeof(bool), Array.Empty<Type>(), modifiers: null),
            };
            // With default options, IsActive is written as true or false even when it holds the
            // default value false, because the default ignore condition is Never.
            properties[16] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<bool>(options, info16);

            // Slot 17 is OpenedDockablesCount, an int with a setter, so a count read from JSON
            // overwrites whatever the instance held.
            var info17 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<int>
            {
                // NumberHandling default means the options decide the number format. With strict
                // handling, "OpenedDockablesCount":3 reads as 3 while "3" as a string throws
                // JsonException; with AllowReadingFromString, both read as 3.
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::Dock.Model.Mvvm.Core.DockBase),
                Converter = null,
                Getter = static obj => ((global::Dock.Model.Mvvm.Core.DockBase)obj).OpenedDockablesCount,
                Setter = static (obj, value) => ((global::Dock.Model.Mvvm.Core.DockBase)obj).OpenedDockablesCount = value,
                IgnoreCondition = default,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = default,
                PropertyName = "OpenedDockablesCount",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(global::Dock.Model.Mvvm.Core.DockBase).GetProperty("OpenedDockablesCount", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, binder: null, typeof(int), Array.Empty<Type>(), modifiers: null),
            };
            // An int converter rejects values outside Int32 range, so an input of 3000000000 fails
            // to read rather than wrapping around.
            properties[17] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<int>(options, info17);

            // Slot 18 is CanCloseLastDockable, a bool on DockBase with a setter.
            var info18 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<bool>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::Dock.Model.Mvvm.Core.DockBase),
                Converter = null,
                Getter = static obj => ((global::Dock.Model.Mvvm.Core.DockBase)obj).CanCloseLastDockable,
                Setter = static (obj, value) => ((global::Dock.Model.Mvvm.Core.DockBase)obj).CanCloseLastDockable = value,
                IgnoreCondition = default,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = default,
                PropertyName = "CanCloseLastDockable",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(global::Dock.Model.Mvvm.Core.DockBase).GetProperty("CanCloseLastDockable", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, binder: null, typeof(bool), Array.Empty<Type>(), modifiers: null),
            };
            // Stored before DockCapabilityPolicy, so the two appear together in default key order.
            properties[18] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<bool>(options, info18);

            // Slot 19 is DockCapabilityPolicy, typed DockCapabilityPolicy. The property and its
            // type share a name, and the reflection lookup relies on both matching.
            var info19 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<global::Dock.Model.Core.DockCapabilityPolicy>
            {
                // The options must resolve metadata for DockCapabilityPolicy. If they cannot, the
                // failure appears when this property's converter is needed, not while this array
                // is filled.
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::Dock.Model.Mvvm.Core.DockBase),
                Converter = null,
                Getter = static obj => ((global::Dock.Model.Mvvm.Core.DockBase)obj).DockCapabilityPolicy,
                Setter = static (obj, value) => ((global::Dock.Model.Mvvm.Core.DockBase)obj).DockCapabilityPolicy = value,
                IgnoreCondition = default,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = default,
                PropertyName = "DockCapabilityPolicy",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(global::Dock.Model.Mvvm.Core.DockBase).GetProperty("DockCapabilityPolicy", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, binder: null, typeof(global::Dock.Model.Core.DockCapabilityPolicy), Array.Empty<Type>(), modifiers: null),
            };
            // The value is written through its own DockCapabilityPolicy metadata, and the setter
            // assigns what the reader produced.
            properties[19] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<global::Dock.Model.Core.DockCapabilityPolicy>(options, info19);

            // Slot 20 is CanGoBack, the first of six DockBase members in slots 20 to 25 that are
            // given no setter.
            var info20 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<bool>
            {
                // Setter is null, so CanGoBack is written out but never assigned on reading. A
                // CanGoBack key in incoming JSON has no effect on the instance.
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::Dock.Model.Mvvm.Core.DockBase),
                Converter = null,
                Getter = static obj => ((global::Dock.Model.Mvvm.Core.DockBase)obj).CanGoBack,
                Setter = null,
                IgnoreCondition = default,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = default,
                PropertyName = "CanGoBack",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(global::Dock.Model.Mvvm.Core.DockBase).GetProperty("CanGoBack", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, binder: null, typeof(bool), Array.Empty<Type>(), modifiers: null),
            };
            // CanGoBack is read from the getter at write time and is not restored on reading.
            properties[20] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<bool>(options, info20);

            // Slot 21 is CanGoForward, a getter-only bool like slot 20.
            var info21 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<bool>
            {
                // With Setter null, deserialization leaves CanGoForward to whatever the instance
                // computes itself.
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::Dock.Model.Mvvm.Core.DockBase),
                Converter = null,
                Getter = static obj => ((global::Dock.Model.Mvvm.Core.DockBase)obj).CanGoForward,
                Setter = null,
                IgnoreCondition = default,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = default,
                PropertyName = "CanGoForward",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(global::Dock.Model.Mvvm.Core.DockBase).GetProperty("CanGoForward", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, binder: null, typeof(bool), Array.Empty<Type>(), modifiers: null),
            };
            // Stored with no nullability change, because a bool value cannot be null.
            properties[21] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<bool>(options, info21);

            // Slot 22 is GoBack, an ICommand exposed through a getter only, unlike the settable
            // command slots 1 to 5 on DocumentDock.
            var info22 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<global::System.Windows.Input.ICommand>
            {
                // With Setter null, the command object is written out but a GoBack value in the
                // input is never assigned back.
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::Dock.Model.Mvvm.Core.DockBase),
                Converter = null,
                Getter = static obj => ((global::Dock.Model.Mvvm.Core.DockBase)obj).GoBack,
                Setter = null,
                IgnoreCondition = default,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = default,
                PropertyName = "GoBack",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(global::Dock.Model.Mvvm.Core.DockBase).GetProperty("GoBack", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, binder: null, typeof(global::System.Windows.Input.ICommand), Array.Empty<Type>(), modifiers: null),
            };
            // Created into a local first so that a flag can be changed before the entry is stored.
            var info22Info = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<global::System.Windows.Input.ICommand>(options, info22);
            // IsGetNullable false records that the getter is declared non-nullable. When the
            // options enforce nullable annotations, a null GoBack throws on writing instead of
            // being written as null.
            info22Info.IsGetNullable = false;
            // No IsSetNullable flag is set, because this member has no setter to check.
            properties[22] = info22Info;

            // Slot 23 is GoForward, a getter-only ICommand handled the same way as GoBack.
            var info23 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<global::System.Windows.Input.ICommand>
            {
                // Setter null again, so GoForward is part of the output but is not assigned on
                // reading.
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::Dock.Model.Mvvm.Core.DockBase),
                Converter = null,
                Getter = static obj => ((global::Dock.Model.Mvvm.Core.DockBase)obj).GoForward,
                Setter = null,
                IgnoreCondition = default,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = default,
                PropertyName = "GoForward",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(global::Dock.Model.Mvvm.Core.DockBase).GetProperty("GoForward", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, binder: null, typeof(global::System.Windows.Input.ICommand), Array.Empty<Type>(), modifiers: null),
            };
            // Created into a local so that its nullability flag can be adjusted before storing.
            var info23Info = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<global::System.Windows.Input.ICommand>(options, info23);
            // Under options that enforce nullable annotations, a null GoForward throws on writing;
            // otherwise this flag has no effect.
            info23Info.IsGetNullable = false;
            // Stored as slot 23, directly after GoBack.
            properties[23] = info23Info;

            // Slot 24 is Navigate, a getter-only ICommand on DockBase.
            var info24 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<global::System.Windows.Input.ICommand>
            {
                // The getter returns the command object and no setter is supplied, so incoming
                // JSON cannot replace Navigate.
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::Dock.Model.Mvvm.Core.DockBase),
                Converter = null,
                Getter = static obj => ((global::Dock.Model.Mvvm.Core.DockBase)obj).Navigate,
                Setter = null,
                IgnoreCondition = default,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = default,
                PropertyName = "Navigate",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(global::Dock.Model.Mvvm.Core.DockBase).GetProperty("Navigate", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, binder: null, typeof(global::System.Windows.Input.ICommand), Array.Empty<Type>(), modifiers: null),
            };
            // Created into a local before storing so that IsGetNullable can be set on it.
            var info24Info = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<global::System.Windows.Input.ICommand>(options, info24);
            // Marks Navigate as never null when read. This applies only when the options enforce
            // nullable annotations.
            info24Info.IsGetNullable = false;
            // Stored as slot 24, the third of the four non-nullable getter-only commands.
            properties[24] = info24Info;

            // Slot 25 is Close, the last getter-only ICommand. Its key is Close, subject to the
            // naming policy like every other key.
            var info25 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<global::System.Windows.Input.ICommand>
            {
                // Setter null keeps Close out of deserialization; only its current value is
                // written.
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::Dock.Model.Mvvm.Core.DockBase),
                Converter = null,
                Getter = static obj => ((global::Dock.Model.Mvvm.Core.DockBase)obj).Close,
                Setter = null,
                IgnoreCondition = default,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = default,
                PropertyName = "Close",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(global::Dock.Model.Mvvm.Core.DockBase).GetProperty("Close", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, binder: null, typeof(global::System.Windows.Input.ICommand), Array.Empty<Type>(), modifiers: null),
            };
            // Created into a local so that the nullability flag can be set before the entry
            // reaches the array.
            var info25Info = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<global::System.Windows.Input.ICommand>(options, info25);
            // With nullable annotations enforced, a null Close throws on writing, as slots 22 to
            // 24 do.
            info25Info.IsGetNullable = false;
            // Stored as slot 25, which ends the getter-only run.
            properties[25] = info25Info;

            // Slot 26 is EnableGlobalDocking, the last DockBase member and a settable bool.
            var info26 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<bool>
            {
                // Settable again after six getter-only slots, so reading restores this flag.
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::Dock.Model.Mvvm.Core.DockBase),
                Converter = null,
                Getter = static obj => ((global::Dock.Model.Mvvm.Core.DockBase)obj).EnableGlobalDocking,
                Setter = static (obj, value) => ((global::Dock.Model.Mvvm.Core.DockBase)obj).EnableGlobalDocking = value,
                IgnoreCondition = default,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = default,
                PropertyName = "EnableGlobalDocking",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(global::Dock.Model.Mvvm.Core.DockBase).GetProperty("EnableGlobalDocking", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, binder: null, typeof(bool), Array.Empty<Type>(), modifiers: null),
            };
            // After slot 26, the members come from DockableBase, the next declaring type in this
            // list.
            properties[26] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<bool>(options, info26);

            // Slot 27 is Id, the first member declared on DockableBase. From here the accessors
            // cast to DockableBase, so the instance must derive from it.
            var info27 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<string>
            {
                // DeclaringType becomes DockableBase, and the attribute lookup searches
                // DockableBase for Id, with string as its return type.
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::Dock.Model.Mvvm.Core.DockableBase),
                Converter = null,
                Getter = static obj => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).Id,
                Setter = static (obj, value) => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).Id = value,
                IgnoreCondition = default,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = default,
                PropertyName = "Id",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(global::Dock.Model.Mvvm.Core.DockableBase).GetProperty("Id", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, binder: null, typeof(string), Array.Empty<Type>(), modifiers: null),
            };
            // Created into a local because both nullability flags are changed before storing.
            var info27Info = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<string>(options, info27);
            // IsGetNullable false: under options that enforce nullable annotations, writing an
            // instance whose Id is null throws.
            info27Info.IsGetNullable = false;
            // IsSetNullable false: under those same options, a JSON null for Id fails on reading
            // instead of setting Id to null. Without enforcement, both flags are ignored.
            info27Info.IsSetNullable = false;
            // Stored as slot 27. Unlike slots 59 and 63, Id is treated as a non-nullable string.
            properties[27] = info27Info;

            // Slot 28 is Title, a string on DockableBase marked non-nullable in both directions,
            // as Id is.
            var info28 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<string>
            {
                // Both accessors are supplied, so Title is written and, when present in the input,
                // assigned on reading.
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::Dock.Model.Mvvm.Core.DockableBase),
                Converter = null,
                Getter = static obj => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).Title,
                Setter = static (obj, value) => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).Title = value,
                IgnoreCondition = default,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = default,
                PropertyName = "Title",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(global::Dock.Model.Mvvm.Core.DockableBase).GetProperty("Title", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, binder: null, typeof(string), Array.Empty<Type>(), modifiers: null),
            };
            // Created into a local so that both nullability flags can be cleared.
            var info28Info = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<string>(options, info28);
            // With annotations enforced, a null Title throws on writing.
            info28Info.IsGetNullable = false;
            // With annotations enforced, "Title": null in the input throws on reading. Without
            // enforcement, it sets Title to null.
            info28Info.IsSetNullable = false;
            // Stored as slot 28, directly after Id.
            properties[28] = info28Info;

            // Slot 29 is Context, declared as object like EmptyContent in slot 11.
            var info29 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<object?>
            {
                // The getter returns the object as it is, so what gets written is decided by the
                // runtime type of the value, not by this slot.
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::Dock.Model.Mvvm.Core.DockableBase),
                Converter = null,
                Getter = static obj => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).Context,
                Setter = static (obj, value) => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).Context = value,
                IgnoreCondition = default,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = default,
                PropertyName = "Context",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(global::Dock.Model.Mvvm.Core.DockableBase).GetProperty("Context", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, binder: null, typeof(object), Array.Empty<Type>(), modifiers: null),
            };
            // Under default options, Context reads back as a JsonElement, not as the object it
            // held when written.
            properties[29] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<object>(options, info29);

            // Slot 30 is Owner, a nullable IDockable reference on DockableBase.
            var info30 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<global::Dock.Model.Core.IDockable?>
            {
                // The setter assigns the IDockable the reader builds, which is a new object and
                // not one already present in the layout.
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::Dock.Model.Mvvm.Core.DockableBase),
                Converter = null,
                Getter = static obj => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).Owner,
                Setter = static (obj, value) => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).Owner = value,
                IgnoreCondition = default,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = default,
                PropertyName = "Owner",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(global::Dock.Model.Mvvm.Core.DockableBase).GetProperty("Owner", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, binder: null, typeof(global::Dock.Model.Core.IDockable), Array.Empty<Type>(), modifiers: null),
            };
            // Owner may point to an object that also lists this one among its VisibleDockables.
            // Unless the options set a ReferenceHandler, such a loop is followed until the depth
            // limit, and then a JsonException is thrown.
            properties[30] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<global::Dock.Model.Core.IDockable>(options, info30);

            // Slot 31 is OriginalOwner, another nullable IDockable reference, stored separately
            // from Owner.
            var info31 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<global::Dock.Model.Core.IDockable?>
            {
                // Uses the same IDockable metadata as Owner, so both follow the same converter and
                // the same reference-handling rules.
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::Dock.Model.Mvvm.Core.DockableBase),
                Converter = null,
                Getter = static obj => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).OriginalOwner,
                Setter = static (obj, value) => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).OriginalOwner = value,
                IgnoreCondition = default,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = default,
                PropertyName = "OriginalOwner",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(global::Dock.Model.Mvvm.Core.DockableBase).GetProperty("OriginalOwner", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, binder: null, typeof(global::Dock.Model.Core.IDockable), Array.Empty<Type>(), modifiers: null),
            };
            // Stored after Owner; with default options, an OriginalOwner equal to Owner is written
            // out twice.
            properties[31] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<global::Dock.Model.Core.IDockable>(options, info31);

            // Slot 32 is Factory, a nullable IFactory reference on DockableBase.
            var info32 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<global::Dock.Model.Core.IFactory?>
            {
                // The reflection lookup uses typeof(IFactory), which matches the nullable
                // annotation in the values type because annotations are not part of the runtime
                // type.
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::Dock.Model.Mvvm.Core.DockableBase),
                Converter = null,
                Getter = static obj => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).Factory,
                Setter = static (obj, value) => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).Factory = value,
                IgnoreCondition = default,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = default,
                PropertyName = "Factory",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(global::Dock.Model.Mvvm.Core.DockableBase).GetProperty("Factory", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, binder: null, typeof(global::Dock.Model.Core.IFactory), Array.Empty<Type>(), modifiers: null),
            };
            // The declared type is the IFactory interface, so the options' IFactory metadata
            // handles it, not metadata for the runtime class of the factory.
            properties[32] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<global::Dock.Model.Core.IFactory>(options, info32);

            // Slot 33 is IsEmpty, a settable bool on DockableBase.
            var info33 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<bool>
            {
                // Because a setter exists, an IsEmpty value from JSON overwrites the one on the
                // instance.
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::Dock.Model.Mvvm.Core.DockableBase),
                Converter = null,
                Getter = static obj => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).IsEmpty,
                Setter = static (obj, value) => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).IsEmpty = value,
                IgnoreCondition = default,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = default,
                PropertyName = "IsEmpty",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(global::Dock.Model.Mvvm.Core.DockableBase).GetProperty("IsEmpty", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, binder: null, typeof(bool), Array.Empty<Type>(), modifiers: null),
            };
            // Stored before IsCollapsable, the next bool.
            properties[33] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<bool>(options, info33);

            // Slot 34 is IsCollapsable, a settable bool; the spelling in PropertyName and in the
            // lookup must match the property exactly.
            var info34 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<bool>
            {
                // GetProperty matches names case-sensitively here, because IgnoreCase is not among
                // the binding flags.
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::Dock.Model.Mvvm.Core.DockableBase),
                Converter = null,
                Getter = static obj => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).IsCollapsable,
                Setter = static (obj, value) => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).IsCollapsable = value,
                IgnoreCondition = default,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = default,
                PropertyName = "IsCollapsable",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(global::Dock.Model.Mvvm.Core.DockableBase).GetProperty("IsCollapsable", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, binder: null, typeof(bool), Array.Empty<Type>(), modifiers: null),
            };
            // Stored as slot 34; the double members start at slot 35.
            properties[34] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<bool>(options, info34);

            // Slot 35 is Proportion, a double with a setter.
            var info35 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<double>
            {
                // The double converter writes finite values only. Under default options, a
                // Proportion of NaN or infinity throws on writing unless the options allow named
                // floating-point literals.
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::Dock.Model.Mvvm.Core.DockableBase),
                Converter = null,
                Getter = static obj => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).Proportion,
                Setter = static (obj, value) => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).Proportion = value,
                IgnoreCondition = default,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = default,
                PropertyName = "Proportion",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(global::Dock.Model.Mvvm.Core.DockableBase).GetProperty("Proportion", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, binder: null, typeof(double), Array.Empty<Type>(), modifiers: null),
            };
            // With NumberHandling left to the options, 0.5 is written as the number 0.5, and a
            // string "0.5" is read only if the options allow numbers from strings.
            properties[35] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<double>(options, info35);

            // Slot 36 is Dock, typed DockMode. The property name Dock matches the first part of
            // the namespace, but the lookup searches DockableBase, so there is no ambiguity.
            var info36 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<global::Dock.Model.Core.DockMode>
            {
                // The accessors pass the DockMode value straight through in both directions.
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::Dock.Model.Mvvm.Core.DockableBase),
                Converter = null,
                Getter = static obj => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).Dock,
                Setter = static (obj, value) => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).Dock = value,
                IgnoreCondition = default,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = default,
                PropertyName = "Dock",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(global::Dock.Model.Mvvm.Core.DockableBase).GetProperty("Dock", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, binder: null, typeof(global::Dock.Model.Core.DockMode), Array.Empty<Type>(), modifiers: null),
            };
            // Stored as slot 36; its JSON spelling comes from whatever converter the options
            // provide for DockMode.
            properties[36] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<global::Dock.Model.Core.DockMode>(options, info36);

            // Slot 37 is DockingState, typed DockingWindowState, with a setter.
            var info37 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<global::Dock.Model.Core.DockingWindowState>
            {
                // The property name DockingState differs from the type name DockingWindowState;
                // the lookup uses the property name with the type as the return type.
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::Dock.Model.Mvvm.Core.DockableBase),
                Converter = null,
                Getter = static obj => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).DockingState,
                Setter = static (obj, value) => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).DockingState = value,
                IgnoreCondition = default,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = default,
                PropertyName = "DockingState",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(global::Dock.Model.Mvvm.Core.DockableBase).GetProperty("DockingState", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, binder: null, typeof(global::Dock.Model.Core.DockingWindowState), Array.Empty<Type>(), modifiers: null),
            };
            // Stored as slot 37; the four int members in slots 38 to 41 follow.
            properties[37] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<global::Dock.Model.Core.DockingWindowState>(options, info37);

            // Slot 38 is Column, an int on DockableBase with a setter.
            var info38 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<int>
            {
                // Column, Row, ColumnSpan and RowSpan share int metadata, so a NumberHandling
                // setting in the options applies to all four alike.
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::Dock.Model.Mvvm.Core.DockableBase),
                Converter = null,
                Getter = static obj => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).Column,
                Setter = static (obj, value) => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).Column = value,
                IgnoreCondition = default,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = default,
                PropertyName = "Column",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(global::Dock.Model.Mvvm.Core.DockableBase).GetProperty("Column", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, binder: null, typeof(int), Array.Empty<Type>(), modifiers: null),
            };
            // No range is enforced here. A negative Column read from JSON, such as -1, is passed
            // to the setter unchanged.
            properties[38] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<int>(options, info38);

            // Slot 39 is Row, the int that pairs with Column.
            var info39 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<int>
            {
                // Row is read and written through DockableBase accessors, like every member from
                // slot 27 on.
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::Dock.Model.Mvvm.Core.DockableBase),
                Converter = null,
                Getter = static obj => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).Row,
                Setter = static (obj, value) => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).Row = value,
                IgnoreCondition = default,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = default,
                PropertyName = "Row",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(global::Dock.Model.Mvvm.Core.DockableBase).GetProperty("Row", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, binder: null, typeof(int), Array.Empty<Type>(), modifiers: null),
            };
            // Stored as slot 39, directly after Column.
            properties[39] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<int>(options, info39);

            // Slot 40 is ColumnSpan, an int with a setter.
            var info40 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<int>
            {
                // A span of 0 or a negative value is passed through by both accessors, since
                // nothing here checks the range.
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::Dock.Model.Mvvm.Core.DockableBase),
                Converter = null,
                Getter = static obj => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).ColumnSpan,
                Setter = static (obj, value) => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).ColumnSpan = value,
                IgnoreCondition = default,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = default,
                PropertyName = "ColumnSpan",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(global::Dock.Model.Mvvm.Core.DockableBase).GetProperty("ColumnSpan", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, binder: null, typeof(int), Array.Empty<Type>(), modifiers: null),
            };
            // Stored as slot 40; RowSpan follows.
            properties[40] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<int>(options, info40);

            // Slot 41 is RowSpan, the last of the four int members.
            var info41 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<int>
            {
                // Reads accept only JSON numbers that fit in an int under strict number handling,
                // so 2.5 for RowSpan fails to read.
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::Dock.Model.Mvvm.Core.DockableBase),
                Converter = null,
                Getter = static obj => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).RowSpan,
                Setter = static (obj, value) => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).RowSpan = value,
                IgnoreCondition = default,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = default,
                PropertyName = "RowSpan",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(global::Dock.Model.Mvvm.Core.DockableBase).GetProperty("RowSpan", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, binder: null, typeof(int), Array.Empty<Type>(), modifiers: null),
            };
            // Stored as slot 41; a bool comes next before the remaining doubles.
            properties[41] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<int>(options, info41);

            // Slot 42 is IsSharedSizeScope, a settable bool on DockableBase.
            var info42 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<bool>
            {
                // A missing IsSharedSizeScope key leaves the instance's current value in place,
                // since the setter runs only for keys present in the input.
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::Dock.Model.Mvvm.Core.DockableBase),
                Converter = null,
                Getter = static obj => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).IsSharedSizeScope,
                Setter = static (obj, value) => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).IsSharedSizeScope = value,
                IgnoreCondition = default,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = default,
                PropertyName = "IsSharedSizeScope",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(global::Dock.Model.Mvvm.Core.DockableBase).GetProperty("IsSharedSizeScope", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, binder: null, typeof(bool), Array.Empty<Type>(), modifiers: null),
            };
            // Stored between the int members and the run of doubles that follows.
            properties[42] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<bool>(options, info42);

            // Slot 43 is CollapsedProportion, a double with a setter, handled by the same
            // converter as Proportion in slot 35.
            var info43 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<double>
            {
                // The same finite-value rule as slot 35 applies: NaN or infinity throws on writing
                // unless the options allow named floating-point literals.
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::Dock.Model.Mvvm.Core.DockableBase),
                Converter = null,
                Getter = static obj => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).CollapsedProportion,
                Setter = static (obj, value) => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).CollapsedProportion = value,
                IgnoreCondition = default,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = default,
                PropertyName = "CollapsedProportion",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(global::Dock.Model.Mvvm.Core.DockableBase).GetProperty("CollapsedProportion", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, binder: null, typeof(double), Array.Empty<Type>(), modifiers: null),
            };
            // Stored as slot 43; the four size limits in slots 44 to 47 follow.
            properties[43] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<double>(options, info43);

            // Slot 44 is MinWidth, a double with a setter.
            var info44 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<double>
            {
                // Nothing here checks that MinWidth is at most MaxWidth; any order of the two
                // values is written and read as it is.
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::Dock.Model.Mvvm.Core.DockableBase),
                Converter = null,
                Getter = static obj => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).MinWidth,
                Setter = static (obj, value) => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).MinWidth = value,
                IgnoreCondition = default,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = default,
                PropertyName = "MinWidth",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(global::Dock.Model.Mvvm.Core.DockableBase).GetProperty("MinWidth", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, binder: null, typeof(double), Array.Empty<Type>(), modifiers: null),
            };
            // Stored as slot 44, directly before MaxWidth.
            properties[44] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<double>(options, info44);

            // Slot 45 is MaxWidth, a double with a setter.
            var info45 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<double>
            {
                // A MaxWidth of double.PositiveInfinity cannot be written as a plain JSON number.
                // Under default options, writing it throws; with named floating-point literals
                // allowed, it is written as "Infinity".
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::Dock.Model.Mvvm.Core.DockableBase),
                Converter = null,
                Getter = static obj => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).MaxWidth,
                Setter = static (obj, value) => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).MaxWidth = value,
                IgnoreCondition = default,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = default,
                PropertyName = "MaxWidth",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(global::Dock.Model.Mvvm.Core.DockableBase).GetProperty("MaxWidth", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, binder: null, typeof(double), Array.Empty<Type>(), modifiers: null),
            };
            // Stored as slot 45; the height limits follow in the same min-then-max order.
            properties[45] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<double>(options, info45);

            // Slot 46 is MinHeight, a double with a setter.
            var info46 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<double>
            {
                // NumberHandling default means that a quoted "100" for MinHeight is read only when
                // the options allow numbers from strings.
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::Dock.Model.Mvvm.Core.DockableBase),
                Converter = null,
                Getter = static obj => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).MinHeight,
                Setter = static (obj, value) => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).MinHeight = value,
                IgnoreCondition = default,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = default,
                PropertyName = "MinHeight",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(global::Dock.Model.Mvvm.Core.DockableBase).GetProperty("MinHeight", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, binder: null, typeof(double), Array.Empty<Type>(), modifiers: null),
            };
            // Stored as slot 46.
            properties[46] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<double>(options, info46);

            // Slot 47 is MaxHeight, a double with a setter and the same infinity rule as MaxWidth.
            var info47 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<double>
            {
                // The lookup asks for return type double, so a MaxHeight of any other type on
                // DockableBase would not be found.
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::Dock.Model.Mvvm.Core.DockableBase),
                Converter = null,
                Getter = static obj => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).MaxHeight,
                Setter = static (obj, value) => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).MaxHeight = value,
                IgnoreCondition = default,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = default,
                PropertyName = "MaxHeight",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(global::Dock.Model.Mvvm.Core.DockableBase).GetProperty("MaxHeight", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, binder: null, typeof(double), Array.Empty<Type>(), modifiers: null),
            };
            // Stored as slot 47; the capability bools start at slot 48.
            properties[47] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<double>(options, info47);

            // Slot 48 is CanClose, a settable bool on DockableBase.
            var info48 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<bool>
            {
                // Any CanClose value from JSON is applied through the setter during reading.
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::Dock.Model.Mvvm.Core.DockableBase),
                Converter = null,
                Getter = static obj => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).CanClose,
                Setter = static (obj, value) => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).CanClose = value,
                IgnoreCondition = default,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = default,
                PropertyName = "CanClose",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(global::Dock.Model.Mvvm.Core.DockableBase).GetProperty("CanClose", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, binder: null, typeof(bool), Array.Empty<Type>(), modifiers: null),
            };
            // Stored as slot 48.
            properties[48] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<bool>(options, info48);

            // Slot 49 is CanPin, a settable bool.
            var info49 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<bool>
            {
                // With WhenWritingDefault in the options, a false CanPin is left out of the
                // output; with the default Never, it is written as false.
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::Dock.Model.Mvvm.Core.DockableBase),
                Converter = null,
                Getter = static obj => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).CanPin,
                Setter = static (obj, value) => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).CanPin = value,
                IgnoreCondition = default,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = default,
                PropertyName = "CanPin",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(global::Dock.Model.Mvvm.Core.DockableBase).GetProperty("CanPin", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, binder: null, typeof(bool), Array.Empty<Type>(), modifiers: null),
            };
            // Stored as slot 49.
            properties[49] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<bool>(options, info49);

            // Slot 50 is KeepPinnedDockableVisible, a settable bool.
            var info50 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<bool>
            {
                // This key is long, so a naming policy changes only its case and keeps its length;
                // camel case gives keepPinnedDockableVisible.
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::Dock.Model.Mvvm.Core.DockableBase),
                Converter = null,
                Getter = static obj => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).KeepPinnedDockableVisible,
                Setter = static (obj, value) => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).KeepPinnedDockableVisible = value,
                IgnoreCondition = default,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = default,
                PropertyName = "KeepPinnedDockableVisible",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(global::Dock.Model.Mvvm.Core.DockableBase).GetProperty("KeepPinnedDockableVisible", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, binder: null, typeof(bool), Array.Empty<Type>(), modifiers: null),
            };
            // Stored as slot 50; the two nullable value types follow.
            properties[50] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<bool>(options, info50);

            // Slot 51 is PinnedDockDisplayModeOverride, a Nullable<PinnedDockDisplayMode>. The
            // typeof in the lookup is legal only because this is a value type.
            var info51 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<global::Dock.Model.Core.PinnedDockDisplayMode?>
            {
                // JSON null sets the override to null. Any other value is read by the converter
                // for PinnedDockDisplayMode and then wrapped.
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::Dock.Model.Mvvm.Core.DockableBase),
                Converter = null,
                Getter = static obj => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).PinnedDockDisplayModeOverride,
                Setter = static (obj, value) => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).PinnedDockDisplayModeOverride = value,
                IgnoreCondition = default,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = default,
                PropertyName = "PinnedDockDisplayModeOverride",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(global::Dock.Model.Mvvm.Core.DockableBase).GetProperty("PinnedDockDisplayModeOverride", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, binder: null, typeof(global::Dock.Model.Core.PinnedDockDisplayMode?), Array.Empty<Type>(), modifiers: null),
            };
            // Unlike the reference-type slots, the ? here changes the runtime type, and
            // CreatePropertyInfo receives the nullable type itself.
            properties[51] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<global::Dock.Model.Core.PinnedDockDisplayMode?>(options, info51);

            // Slot 52 is PinnedBounds, a Nullable<DockRect>; typeof(DockRect?) in the lookup
            // requires DockRect to be a value type.
            var info52 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<global::Dock.Model.Core.DockRect?>
            {
                // A null PinnedBounds is written as JSON null unless the options ignore nulls on
                // writing; otherwise the inner DockRect goes through its own metadata.
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::Dock.Model.Mvvm.Core.DockableBase),
                Converter = null,
                Getter = static obj => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).PinnedBounds,
                Setter = static (obj, value) => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).PinnedBounds = value,
                IgnoreCondition = default,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = default,
                PropertyName = "PinnedBounds",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(global::Dock.Model.Mvvm.Core.DockableBase).GetProperty("PinnedBounds", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, binder: null, typeof(global::Dock.Model.Core.DockRect?), Array.Empty<Type>(), modifiers: null),
            };
            // Stored as slot 52; settable bools resume at slot 53.
            properties[52] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<global::Dock.Model.Core.DockRect?>(options, info52);

            // Slot 53 is CanFloat, a settable bool.
            var info53 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<bool>
            {
                // Read from and written to DockableBase, the same as the other capability flags in
                // slots 48 to 56.
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::Dock.Model.Mvvm.Core.DockableBase),
                Converter = null,
                Getter = static obj => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).CanFloat,
                Setter = static (obj, value) => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).CanFloat = value,
                IgnoreCondition = default,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = default,
                PropertyName = "CanFloat",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(global::Dock.Model.Mvvm.Core.DockableBase).GetProperty("CanFloat", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, binder: null, typeof(bool), Array.Empty<Type>(), modifiers: null),
            };
            // Stored as slot 53.
            properties[53] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<bool>(options, info53);

            // Slot 54 is CanDrag, a settable bool.
            var info54 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<bool>
            {
                // A non-boolean token such as 1 for CanDrag fails to read, because the bool
                // converter accepts only true and false.
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::Dock.Model.Mvvm.Core.DockableBase),
                Converter = null,
                Getter = static obj => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).CanDrag,
                Setter = static (obj, value) => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).CanDrag = value,
                IgnoreCondition = default,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = default,
                PropertyName = "CanDrag",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(global::Dock.Model.Mvvm.Core.DockableBase).GetProperty("CanDrag", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, binder: null, typeof(bool), Array.Empty<Type>(), modifiers: null),
            };
            // Stored as slot 54, just before CanDrop.
            properties[54] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<bool>(options, info54);

            // Slot 55 is CanDrop, a settable bool.
            var info55 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<bool>
            {
                // As with every settable slot, a key that is present in the input overwrites the
                // instance value, and a key that is absent leaves it as it was.
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::Dock.Model.Mvvm.Core.DockableBase),
                Converter = null,
                Getter = static obj => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).CanDrop,
                Setter = static (obj, value) => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).CanDrop = value,
                IgnoreCondition = default,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = default,
                PropertyName = "CanDrop",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(global::Dock.Model.Mvvm.Core.DockableBase).GetProperty("CanDrop", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, binder: null, typeof(bool), Array.Empty<Type>(), modifiers: null),
            };
            // Stored as slot 55.
            properties[55] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<bool>(options, info55);

            // Slot 56 is CanDockAsDocument, the last of this run of settable bools.
            var info56 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<bool>
            {
                // The name CanDockAsDocument must be spelled the same in PropertyName and in the
                // lookup; the accessors are checked by the compiler, the strings are not.
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::Dock.Model.Mvvm.Core.DockableBase),
                Converter = null,
                Getter = static obj => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).CanDockAsDocument,
                Setter = static (obj, value) => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).CanDockAsDocument = value,
                IgnoreCondition = default,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = default,
                PropertyName = "CanDockAsDocument",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(global::Dock.Model.Mvvm.Core.DockableBase).GetProperty("CanDockAsDocument", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, binder: null, typeof(bool), Array.Empty<Type>(), modifiers: null),
            };
            // Stored as slot 56; a DockCapabilityOverrides value comes next.
            properties[56] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<bool>(options, info56);

            // Slot 57 is DockCapabilityOverrides, whose property and type share a name, like
            // DockCapabilityPolicy in slot 19.
            var info57 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<global::Dock.Model.Core.DockCapabilityOverrides>
            {
                // The setter replaces the whole DockCapabilityOverrides value with what was read;
                // it does not merge into the existing value.
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::Dock.Model.Mvvm.Core.DockableBase),
                Converter = null,
                Getter = static obj => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).DockCapabilityOverrides,
                Setter = static (obj, value) => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).DockCapabilityOverrides = value,
                IgnoreCondition = default,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = default,
                PropertyName = "DockCapabilityOverrides",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(global::Dock.Model.Mvvm.Core.DockableBase).GetProperty("DockCapabilityOverrides", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, binder: null, typeof(global::Dock.Model.Core.DockCapabilityOverrides), Array.Empty<Type>(), modifiers: null),
            };
            // Stored as slot 57; it uses the options' metadata for DockCapabilityOverrides.
            properties[57] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<global::Dock.Model.Core.DockCapabilityOverrides>(options, info57);

            // Slot 58 is IsModified, a settable bool.
            var info58 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<bool>
            {
                // IsModified is written as whatever the getter returns and is restored from JSON
                // through the setter.
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::Dock.Model.Mvvm.Core.DockableBase),
                Converter = null,
                Getter = static obj => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).IsModified,
                Setter = static (obj, value) => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).IsModified = value,
                IgnoreCondition = default,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = default,
                PropertyName = "IsModified",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(global::Dock.Model.Mvvm.Core.DockableBase).GetProperty("IsModified", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, binder: null, typeof(bool), Array.Empty<Type>(), modifiers: null),
            };
            // Stored as slot 58.
            properties[58] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<bool>(options, info58);

            // Slot 59 is DockGroup, a string? with default nullability flags. Unlike Id and Title,
            // a null DockGroup is written and read even when the options enforce annotations.
            var info59 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<string?>
            {
                // The lookup uses typeof(string) while the values type says string?; both name the
                // same runtime type.
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::Dock.Model.Mvvm.Core.DockableBase),
                Converter = null,
                Getter = static obj => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).DockGroup,
                Setter = static (obj, value) => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).DockGroup = value,
                IgnoreCondition = default,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = default,
                PropertyName = "DockGroup",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(global::Dock.Model.Mvvm.Core.DockableBase).GetProperty("DockGroup", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, binder: null, typeof(string), Array.Empty<Type>(), modifiers: null),
            };
            // Stored without changing IsGetNullable or IsSetNullable, so null is accepted in both
            // directions.
            properties[59] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<string>(options, info59);

            // Slot 60 is AllowedDockOperations, typed DockOperationMask, with a setter.
            var info60 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<global::Dock.Model.Core.DockOperationMask>
            {
                // Slots 60 and 61 share DockOperationMask metadata, so a converter registered for
                // it in the options shapes both values the same way.
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::Dock.Model.Mvvm.Core.DockableBase),
                Converter = null,
                Getter = static obj => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).AllowedDockOperations,
                Setter = static (obj, value) => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).AllowedDockOperations = value,
                IgnoreCondition = default,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = default,
                PropertyName = "AllowedDockOperations",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(global::Dock.Model.Mvvm.Core.DockableBase).GetProperty("AllowedDockOperations", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, binder: null, typeof(global::Dock.Model.Core.DockOperationMask), Array.Empty<Type>(), modifiers: null),
            };
            // Stored as slot 60, directly before its drop counterpart.
            properties[60] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<global::Dock.Model.Core.DockOperationMask>(options, info60);

            // Slot 61 is AllowedDropOperations, the second DockOperationMask member.
            var info61 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<global::Dock.Model.Core.DockOperationMask>
            {
                // The accessors pass the mask through unchanged; nothing here checks or combines
                // it with slot 60.
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::Dock.Model.Mvvm.Core.DockableBase),
                Converter = null,
                Getter = static obj => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).AllowedDropOperations,
                Setter = static (obj, value) => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).AllowedDropOperations = value,
                IgnoreCondition = default,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = default,
                PropertyName = "AllowedDropOperations",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(global::Dock.Model.Mvvm.Core.DockableBase).GetProperty("AllowedDropOperations", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, binder: null, typeof(global::Dock.Model.Core.DockOperationMask), Array.Empty<Type>(), modifiers: null),
            };
            // Stored as slot 61; two selector members close the list.
            properties[61] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<global::Dock.Model.Core.DockOperationMask>(options, info61);

            // Slot 62 is ShowInSelector, a settable bool.
            var info62 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<bool>
            {
                // Read and written through DockableBase, the declaring type for every slot from 27
                // to 63.
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::Dock.Model.Mvvm.Core.DockableBase),
                Converter = null,
                Getter = static obj => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).ShowInSelector,
                Setter = static (obj, value) => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).ShowInSelector = value,
                IgnoreCondition = default,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = default,
                PropertyName = "ShowInSelector",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(global::Dock.Model.Mvvm.Core.DockableBase).GetProperty("ShowInSelector", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, binder: null, typeof(bool), Array.Empty<Type>(), modifiers: null),
            };
            // Stored as slot 62, the last bool in the list.
            properties[62] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<bool>(options, info62);

            // Slot 63 is SelectorTitle, a string? with default nullability flags, so it may be
            // null in both directions, like DockGroup.
            var info63 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<string?>
            {
                // This is the last slot, so in default order SelectorTitle is the final key
                // written for a DocumentDock.
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::Dock.Model.Mvvm.Core.DockableBase),
                Converter = null,
                Getter = static obj => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).SelectorTitle,
                Setter = static (obj, value) => ((global::Dock.Model.Mvvm.Core.DockableBase)obj).SelectorTitle = value,
                IgnoreCondition = default,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = default,
                PropertyName = "SelectorTitle",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(global::Dock.Model.Mvvm.Core.DockableBase).GetProperty("SelectorTitle", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, binder: null, typeof(string), Array.Empty<Type>(), modifiers: null),
            };
            // Fills index 63, the last index of the 64-slot array; no slot is left null.
            properties[63] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo<string>(options, info63);
            // The caller receives the array itself, so any change it makes to the entries changes
            // the metadata for these options.
            return properties;
        }
        #endregion
    }
}
