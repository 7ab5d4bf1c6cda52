#pragma warning disable CS0219
namespace Dock.Serializer.SystemTextJson
{
    /// <inheritdoc/>
    internal sealed partial class DockSerializerGeneratedJsonContext : global::System.Text.Json.Serialization.JsonSerializerContext, global::System.Text.Json.Serialization.Metadata.IJsonTypeInfoResolver
    {
        /// <summary>
        /// Allocates and returns a new array on each call, so nothing is cached here and each
        /// result is bound to the options passed in. The entries do not set Order afterwards; only
        /// Id and Title get extra settings, for nullability. Every entry therefore keeps the same
        /// order value, and written JSON keys follow this array order: TablePanel members first,
        /// then Tool, then DockableBase. The getters cast one and the same instance to Tool and to
        /// DockableBase, so the type described must be assignable to both, or reading a property
        /// throws InvalidCastException.
        /// </summary>
        private static global::System.Text.Json.Serialization.Metadata.JsonPropertyInfo[] LogPanelPropInit(global::System.Text.Json.JsonSerializerOptions options)
        {
            // The size 45 equals the number of slot assignments below, indices 0 to 44. Adding a
            // property means raising this size and using the next index. An index past the end
            // throws IndexOutOfRangeException as soon as this method runs. A size larger than the
            // assignments leaves trailing null slots in the returned array.
            var properties = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfo[45];
            // Table, declared on TablePanel, has IgnoreCondition.Always and no getter or setter,
            // so it is never written. A "Table" key in the input is not bound to the object. Its
            // value type is plain object, which is enough because no accessor ever touches the
            // value.
            properties[0] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo(options, new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<object?>
            {
                // The AttributeProviderFactory of this entry returns null, so asking it for
                // attributes finds none and runs no reflection. The Always condition in this entry
                // excludes the member whatever attributes the property itself carries.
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
            });
            // Model is handled like Table: ignored both when reading and when writing, with null
            // accessors and an object value type. To bring Model into the JSON, this entry needs a
            // real Getter and Setter, a concrete type argument, no Always condition, and a
            // reflecting AttributeProviderFactory like the entries from index 2 on.
            properties[1] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo(options, new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<object?>
            {
                // IsPublic true with HasJsonInclude false makes this an ordinary public property,
                // but IgnoreCondition.Always takes priority, so neither flag brings the member
                // into the JSON.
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
            });
            // MdiBounds has the type DockRect with no nullable marker. Index 33 applies typeof to
            // DockRect?, which compiles only for a value type, so DockRect is a struct. The getter
            // therefore returns a copy, and "MdiBounds": null in the input cannot be stored and
            // raises a JsonException.
            properties[2] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo(options, new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<global::Dock.Model.Core.DockRect>
            {
                // The getter and setter cast the object argument straight to Tool with no type
                // test. An instance that is not a Tool fails with InvalidCastException the first
                // time this property is read or written.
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
                AttributeProviderFactory = () => typeof(global::Dock.Model.Mvvm.Controls.Tool).GetProperty("MdiBounds", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, binder: null, returnType: typeof(global::Dock.Model.Core.DockRect), types: global::System.Array.Empty<global::System.Type>(), modifiers: null),
            });
            // MdiState has no converter given here (Converter is null). The converter is resolved
            // for MdiWindowState from the options and this context when the metadata is first
            // used, so a change to that registration changes how every stored MdiState looks.
            properties[3] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo(options, new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<global::Dock.Model.Core.MdiWindowState>
            {
                // The setter assigns whatever value the converter produced, with no range or state
                // check at this layer. Any validation has to live in the Tool property itself.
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
                AttributeProviderFactory = () => typeof(global::Dock.Model.Mvvm.Controls.Tool).GetProperty("MdiState", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, binder: null, returnType: typeof(global::Dock.Model.Core.MdiWindowState), types: global::System.Array.Empty<global::System.Type>(), modifiers: null),
            });
            // MdiZIndex is an int with NumberHandling null, so the options decide. By default a
            // quoted "3" is rejected, and JsonNumberHandling.AllowReadingFromString accepts it. A
            // number outside the Int32 range, such as 3000000000, raises a JsonException rather
            // than wrapping around.
            properties[4] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo(options, new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<int>
            {
                // No clamp is applied, so a z-index of -5 in the JSON is stored as -5. When two
                // tools read back the same value, the JSON gives no tie-break between them.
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
                AttributeProviderFactory = () => typeof(global::Dock.Model.Mvvm.Controls.Tool).GetProperty("MdiZIndex", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, binder: null, returnType: typeof(int), types: global::System.Array.Empty<global::System.Type>(), modifiers: null),
            });
            // IsOpen accepts only the JSON literals true and false. The input "true" as a string,
            // or the number 1, throws a JsonException, because number handling options do not
            // apply to bool.
            properties[5] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo(options, new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<bool>
            {
                // If the "IsOpen" key is absent from the input, the setter is never called and the
                // object keeps the value its constructor gave it. The same holds for every entry
                // in this array.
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
                AttributeProviderFactory = () => typeof(global::Dock.Model.Mvvm.Controls.Tool).GetProperty("IsOpen", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, binder: null, returnType: typeof(bool), types: global::System.Array.Empty<global::System.Type>(), modifiers: null),
            });
            // On reading, setters run in the order the keys appear in the JSON document, not in
            // array order. If IsOpen, IsActive and IsSelected trigger side effects in their
            // setters, those effects follow document order.
            properties[6] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo(options, new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<bool>
            {
                // This entry has IsProperty true, so it describes a property, not a field. Reading
                // and writing go through the declared accessors, so any notification logic in the
                // IsActive setter runs during deserialization too.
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
                AttributeProviderFactory = () => typeof(global::Dock.Model.Mvvm.Controls.Tool).GetProperty("IsActive", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, binder: null, returnType: typeof(bool), types: global::System.Array.Empty<global::System.Type>(), modifiers: null),
            });
            // JsonPropertyName is null, so the key comes from PropertyName passed through the
            // options' naming policy. With no policy the key is "IsSelected"; with a camel-case
            // policy it becomes "isSelected", and stored JSON must use whichever form the options
            // produce.
            properties[7] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo(options, new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<bool>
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
                AttributeProviderFactory = () => typeof(global::Dock.Model.Mvvm.Controls.Tool).GetProperty("IsSelected", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, binder: null, returnType: typeof(bool), types: global::System.Array.Empty<global::System.Type>(), modifiers: null),
            });
            // Id is a non-nullable string. The "!" in the setter only silences the compiler's
            // nullable warning, so at run time a JSON null still reaches the property unless the
            // flags just below stop it.
            properties[8] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo(options, new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<string>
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
                AttributeProviderFactory = () => typeof(global::Dock.Model.Mvvm.Core.DockableBase).GetProperty("Id", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, binder: null, returnType: typeof(string), types: global::System.Array.Empty<global::System.Type>(), modifiers: null),
            });
            // IsGetNullable false matters only when the options have RespectNullableAnnotations
            // turned on. In that case, writing an object whose Id is null throws instead of
            // emitting null. With that option off, both flags have no effect.
            properties[8].IsGetNullable = false;
            // IsSetNullable covers the read side: with RespectNullableAnnotations on, "Id": null
            // throws. A missing "Id" key is not a null, so this flag does not catch it and the
            // constructor's value stays.
            properties[8].IsSetNullable = false;
            // Title follows the same pattern as Id: a non-nullable string, a null-forgiving
            // setter, and both nullability flags cleared right after the entry is created.
            properties[9] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo(options, new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<string>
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
                AttributeProviderFactory = () => typeof(global::Dock.Model.Mvvm.Core.DockableBase).GetProperty("Title", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, binder: null, returnType: typeof(string), types: global::System.Array.Empty<global::System.Type>(), modifiers: null),
            });
            // These flags are set on the newly created JsonPropertyInfo before the array is
            // returned. Once the type metadata that owns it is in use it becomes read-only, and
            // setting them then throws InvalidOperationException.
            properties[9].IsGetNullable = false;
            properties[9].IsSetNullable = false;
            // Context is declared as object. When writing, the serializer shapes the value by its
            // runtime type. When reading, no concrete type is known, so by default the JSON value
            // is stored as a JsonElement, not as the object that was written.
            properties[10] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo(options, new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<object?>
            {
                // The reflection lookup passes typeof(object) as the return type. The "?" on a
                // reference type has no runtime type of its own, so the lookup still matches the
                // declared property.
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
                AttributeProviderFactory = () => typeof(global::Dock.Model.Mvvm.Core.DockableBase).GetProperty("Context", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, binder: null, returnType: typeof(object), types: global::System.Array.Empty<global::System.Type>(), modifiers: null),
            });
            // Owner is declared as the interface IDockable?. Its JSON form comes from whatever
            // metadata the options and this context give for IDockable, not from this entry, and
            // null in either direction is simply stored or written as null.
            properties[11] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo(options, new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<global::Dock.Model.Core.IDockable?>
            {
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
                AttributeProviderFactory = () => typeof(global::Dock.Model.Mvvm.Core.DockableBase).GetProperty("Owner", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, binder: null, returnType: typeof(global::Dock.Model.Core.IDockable), types: global::System.Array.Empty<global::System.Type>(), modifiers: null),
            });
            // OriginalOwner has the same interface type and rules as Owner. These references are
            // written as nested objects, so if the graph loops back to a dockable already being
            // written and the options carry no reference handler, writing stops with a
            // JsonException once the maximum depth is reached.
            properties[12] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo(options, new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<global::Dock.Model.Core.IDockable?>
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
                AttributeProviderFactory = () => typeof(global::Dock.Model.Mvvm.Core.DockableBase).GetProperty("OriginalOwner", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, binder: null, returnType: typeof(global::Dock.Model.Core.IDockable), types: global::System.Array.Empty<global::System.Type>(), modifiers: null),
            });
            // No ignore condition is set for Factory, so an IFactory instance that is present is
            // written as part of the JSON, as far as the metadata for IFactory reaches, and a
            // factory key in the input is read back through the setter.
            properties[13] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo(options, new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<global::Dock.Model.Core.IFactory?>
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
                AttributeProviderFactory = () => typeof(global::Dock.Model.Mvvm.Core.DockableBase).GetProperty("Factory", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, binder: null, returnType: typeof(global::Dock.Model.Core.IFactory), types: global::System.Array.Empty<global::System.Type>(), modifiers: null),
            });
            // IsEmpty is read and written as a plain bool. The setter stores the flag as given and
            // does not compare it with the object's contents.
            properties[14] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo(options, new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<bool>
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
                AttributeProviderFactory = () => typeof(global::Dock.Model.Mvvm.Core.DockableBase).GetProperty("IsEmpty", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, binder: null, returnType: typeof(bool), types: global::System.Array.Empty<global::System.Type>(), modifiers: null),
            });
            // The key keeps the property's own spelling, IsCollapsable, subject only to the naming
            // policy. Input using a different spelling is not matched, and a key with different
            // letter case matches only if the options enable PropertyNameCaseInsensitive.
            properties[15] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo(options, new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<bool>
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
                AttributeProviderFactory = () => typeof(global::Dock.Model.Mvvm.Core.DockableBase).GetProperty("IsCollapsable", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, binder: null, returnType: typeof(bool), types: global::System.Array.Empty<global::System.Type>(), modifiers: null),
            });
            // Proportion is a double with NumberHandling null. With the default options a NaN or
            // infinite value cannot be written, and serialization throws.
            // JsonNumberHandling.AllowNamedFloatingPointLiterals in the options allows it, writing
            // the value as the string "NaN" or "Infinity".
            properties[16] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo(options, new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<double>
            {
                // No range is enforced on reading: "Proportion": 0.25 stores 0.25, and 1.5 or -1
                // are stored unchanged.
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
                AttributeProviderFactory = () => typeof(global::Dock.Model.Mvvm.Core.DockableBase).GetProperty("Proportion", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, binder: null, returnType: typeof(double), types: global::System.Array.Empty<global::System.Type>(), modifiers: null),
            });
            // As with MdiState, no converter is set here. The JSON form of DockMode comes from the
            // options and this context, so a registered string converter changes the stored form
            // of every "Dock" value.
            properties[17] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo(options, new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<global::Dock.Model.Core.DockMode>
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
                AttributeProviderFactory = () => typeof(global::Dock.Model.Mvvm.Core.DockableBase).GetProperty("Dock", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, binder: null, returnType: typeof(global::Dock.Model.Core.DockMode), types: global::System.Array.Empty<global::System.Type>(), modifiers: null),
            });
            // DockingState goes through the converter the options supply for DockingWindowState.
            // The setter accepts any value that converter produces, and no check here ties it to
            // IsOpen or the other state flags.
            properties[18] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo(options, new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<global::Dock.Model.Core.DockingWindowState>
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
                AttributeProviderFactory = () => typeof(global::Dock.Model.Mvvm.Core.DockableBase).GetProperty("DockingState", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, binder: null, returnType: typeof(global::Dock.Model.Core.DockingWindowState), types: global::System.Array.Empty<global::System.Type>(), modifiers: null),
            });
            // Column, Row, ColumnSpan and RowSpan are four independent ints. No check ensures that
            // a span is at least 1 or that Column + ColumnSpan fits any grid, so "ColumnSpan": 0
            // reads back as 0.
            properties[19] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo(options, new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<int>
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
                AttributeProviderFactory = () => typeof(global::Dock.Model.Mvvm.Core.DockableBase).GetProperty("Column", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, binder: null, returnType: typeof(int), types: global::System.Array.Empty<global::System.Type>(), modifiers: null),
            });
            // Row follows the same int rules as MdiZIndex: a JSON number only, unless the options
            // allow strings, and a value above 2147483647 raises a JsonException instead of
            // overflowing.
            properties[20] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo(options, new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<int>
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
                AttributeProviderFactory = () => typeof(global::Dock.Model.Mvvm.Core.DockableBase).GetProperty("Row", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, binder: null, returnType: typeof(int), types: global::System.Array.Empty<global::System.Type>(), modifiers: null),
            });
            // ColumnSpan is written even when it holds the type default of 0. The null and default
            // skipping in the options' DefaultIgnoreCondition applies only if it is set to
            // WhenWritingDefault.
            properties[21] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo(options, new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<int>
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
                AttributeProviderFactory = () => typeof(global::Dock.Model.Mvvm.Core.DockableBase).GetProperty("ColumnSpan", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, binder: null, returnType: typeof(int), types: global::System.Array.Empty<global::System.Type>(), modifiers: null),
            });
            // RowSpan is read independently of Row, so a layout with Row 2 and RowSpan 3 is stored
            // as is, without comparison to the row count of any container.
            properties[22] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo(options, new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<int>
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
                AttributeProviderFactory = () => typeof(global::Dock.Model.Mvvm.Core.DockableBase).GetProperty("RowSpan", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, binder: null, returnType: typeof(int), types: global::System.Array.Empty<global::System.Type>(), modifiers: null),
            });
            // IsSharedSizeScope is a plain bool flag, stored and written as given, with the same
            // true and false literal rule as IsOpen.
            properties[23] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo(options, new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<bool>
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
                AttributeProviderFactory = () => typeof(global::Dock.Model.Mvvm.Core.DockableBase).GetProperty("IsSharedSizeScope", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, binder: null, returnType: typeof(bool), types: global::System.Array.Empty<global::System.Type>(), modifiers: null),
            });
            // CollapsedProportion is a double separate from Proportion, and the two are read and
            // written independently. A layout with Proportion 0.3 and CollapsedProportion 0.1 is
            // stored with no link enforced between them here.
            properties[24] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo(options, new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<double>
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
                AttributeProviderFactory = () => typeof(global::Dock.Model.Mvvm.Core.DockableBase).GetProperty("CollapsedProportion", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, binder: null, returnType: typeof(double), types: global::System.Array.Empty<global::System.Type>(), modifiers: null),
            });
            // MinWidth is stored as given. No check here ensures that MinWidth is at most
            // MaxWidth, so a JSON with MinWidth 500 and MaxWidth 100 reads back exactly like that.
            properties[25] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo(options, new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<double>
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
                AttributeProviderFactory = () => typeof(global::Dock.Model.Mvvm.Core.DockableBase).GetProperty("MinWidth", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, binder: null, returnType: typeof(double), types: global::System.Array.Empty<global::System.Type>(), modifiers: null),
            });
            // If MaxWidth holds double.PositiveInfinity, the default number handling cannot write
            // it and serialization throws. Only AllowNamedFloatingPointLiterals in the options
            // lets it be written, as the string "Infinity".
            properties[26] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo(options, new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<double>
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
                AttributeProviderFactory = () => typeof(global::Dock.Model.Mvvm.Core.DockableBase).GetProperty("MaxWidth", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, binder: null, returnType: typeof(double), types: global::System.Array.Empty<global::System.Type>(), modifiers: null),
            });
            // MinHeight follows the same double rules as MinWidth: a JSON number only by default,
            // and no ordering against MaxHeight.
            properties[27] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo(options, new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<double>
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
                AttributeProviderFactory = () => typeof(global::Dock.Model.Mvvm.Core.DockableBase).GetProperty("MinHeight", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, binder: null, returnType: typeof(double), types: global::System.Array.Empty<global::System.Type>(), modifiers: null),
            });
            // MaxHeight is subject to the same infinite-value rule as MaxWidth when written, and
            // stores whatever finite or named value the options allow when read.
            properties[28] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo(options, new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<double>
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
                AttributeProviderFactory = () => typeof(global::Dock.Model.Mvvm.Core.DockableBase).GetProperty("MaxHeight", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, binder: null, returnType: typeof(double), types: global::System.Array.Empty<global::System.Type>(), modifiers: null),
            });
            // CanClose is a bool permission flag, stored as given. Whether a stored false is
            // honoured is up to the code that reads the property later; this entry only moves the
            // value.
            properties[29] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo(options, new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<bool>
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
                AttributeProviderFactory = () => typeof(global::Dock.Model.Mvvm.Core.DockableBase).GetProperty("CanClose", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, binder: null, returnType: typeof(bool), types: global::System.Array.Empty<global::System.Type>(), modifiers: null),
            });
            // CanPin, like every bool here, has NumberHandling null. That setting has no effect on
            // booleans and is recorded only for uniformity.
            properties[30] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo(options, new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<bool>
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
                AttributeProviderFactory = () => typeof(global::Dock.Model.Mvvm.Core.DockableBase).GetProperty("CanPin", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, binder: null, returnType: typeof(bool), types: global::System.Array.Empty<global::System.Type>(), modifiers: null),
            });
            // KeepPinnedDockableVisible is read and written on its own, with no dependency on
            // CanPin enforced at this layer.
            properties[31] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo(options, new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<bool>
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
                AttributeProviderFactory = () => typeof(global::Dock.Model.Mvvm.Core.DockableBase).GetProperty("KeepPinnedDockableVisible", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, binder: null, returnType: typeof(bool), types: global::System.Array.Empty<global::System.Type>(), modifiers: null),
            });
            // The type argument is PinnedDockDisplayMode?, and typeof of it compiles only for a
            // value type, so this is a Nullable of a struct or enum.
            // "PinnedDockDisplayModeOverride": null clears the override. On writing, a missing
            // value becomes null, or the key is omitted when DefaultIgnoreCondition is
            // WhenWritingNull.
            properties[32] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo(options, new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<global::Dock.Model.Core.PinnedDockDisplayMode?>
            {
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
                AttributeProviderFactory = () => typeof(global::Dock.Model.Mvvm.Core.DockableBase).GetProperty("PinnedDockDisplayModeOverride", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, binder: null, returnType: typeof(global::Dock.Model.Core.PinnedDockDisplayMode?), types: global::System.Array.Empty<global::System.Type>(), modifiers: null),
            });
            // PinnedBounds is a Nullable of the struct DockRect, unlike MdiBounds, so here a JSON
            // null is accepted and stored as no value, and an empty value is written as null.
            properties[33] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo(options, new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<global::Dock.Model.Core.DockRect?>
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
                AttributeProviderFactory = () => typeof(global::Dock.Model.Mvvm.Core.DockableBase).GetProperty("PinnedBounds", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, binder: null, returnType: typeof(global::Dock.Model.Core.DockRect?), types: global::System.Array.Empty<global::System.Type>(), modifiers: null),
            });
            // CanFloat is a bool permission flag with the usual rules: it is written every time
            // and set only when the key is present.
            properties[34] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo(options, new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<bool>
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
                AttributeProviderFactory = () => typeof(global::Dock.Model.Mvvm.Core.DockableBase).GetProperty("CanFloat", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, binder: null, returnType: typeof(bool), types: global::System.Array.Empty<global::System.Type>(), modifiers: null),
            });
            // CanDrag is stored as given, independent of the CanDrop flag and the operation masks
            // that follow.
            properties[35] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo(options, new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<bool>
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
                AttributeProviderFactory = () => typeof(global::Dock.Model.Mvvm.Core.DockableBase).GetProperty("CanDrag", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, binder: null, returnType: typeof(bool), types: global::System.Array.Empty<global::System.Type>(), modifiers: null),
            });
            // CanDrop is a plain bool flag, read and written independently of CanDrag.
            properties[36] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo(options, new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<bool>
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
                AttributeProviderFactory = () => typeof(global::Dock.Model.Mvvm.Core.DockableBase).GetProperty("CanDrop", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, binder: null, returnType: typeof(bool), types: global::System.Array.Empty<global::System.Type>(), modifiers: null),
            });
            // CanDockAsDocument is a plain bool flag, carried through the JSON like the other
            // permission flags.
            properties[37] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo(options, new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<bool>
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
                AttributeProviderFactory = () => typeof(global::Dock.Model.Mvvm.Core.DockableBase).GetProperty("CanDockAsDocument", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, binder: null, returnType: typeof(bool), types: global::System.Array.Empty<global::System.Type>(), modifiers: null),
            });
            // DockCapabilityOverrides is written and read through the metadata the options give
            // for that type. Its inner keys are whatever that metadata lists, and none of that is
            // set in this entry.
            properties[38] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo(options, new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<global::Dock.Model.Core.DockCapabilityOverrides>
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
                AttributeProviderFactory = () => typeof(global::Dock.Model.Mvvm.Core.DockableBase).GetProperty("DockCapabilityOverrides", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, binder: null, returnType: typeof(global::Dock.Model.Core.DockCapabilityOverrides), types: global::System.Array.Empty<global::System.Type>(), modifiers: null),
            });
            // IsModified is a bool that takes part in the JSON like the rest. A stored true comes
            // back as true after reading, with nothing here resetting it.
            properties[39] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo(options, new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<bool>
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
                AttributeProviderFactory = () => typeof(global::Dock.Model.Mvvm.Core.DockableBase).GetProperty("IsModified", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, binder: null, returnType: typeof(bool), types: global::System.Array.Empty<global::System.Type>(), modifiers: null),
            });
            // DockGroup is a nullable string and does not get the nullability flags that Id and
            // Title get. Null therefore passes in both directions even when
            // RespectNullableAnnotations is on. The lookup uses typeof(string), since the "?" has
            // no runtime form on a reference type.
            properties[40] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo(options, new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<string?>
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
                AttributeProviderFactory = () => typeof(global::Dock.Model.Mvvm.Core.DockableBase).GetProperty("DockGroup", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, binder: null, returnType: typeof(string), types: global::System.Array.Empty<global::System.Type>(), modifiers: null),
            });
            // AllowedDockOperations goes through whatever converter the options supply for
            // DockOperationMask. With no converter set here, the stored form of the mask depends
            // entirely on that registration.
            properties[41] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo(options, new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<global::Dock.Model.Core.DockOperationMask>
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
                AttributeProviderFactory = () => typeof(global::Dock.Model.Mvvm.Core.DockableBase).GetProperty("AllowedDockOperations", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, binder: null, returnType: typeof(global::Dock.Model.Core.DockOperationMask), types: global::System.Array.Empty<global::System.Type>(), modifiers: null),
            });
            // AllowedDropOperations has the same type and converter rule as AllowedDockOperations,
            // and the two masks are independent, so each can hold a different value after reading.
            properties[42] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo(options, new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<global::Dock.Model.Core.DockOperationMask>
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
                AttributeProviderFactory = () => typeof(global::Dock.Model.Mvvm.Core.DockableBase).GetProperty("AllowedDropOperations", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, binder: null, returnType: typeof(global::Dock.Model.Core.DockOperationMask), types: global::System.Array.Empty<global::System.Type>(), modifiers: null),
            });
            // ShowInSelector is a plain bool. IsExtensionData false on every entry means no slot
            // in this array collects unmatched JSON keys, so keys that match no property are not
            // stored on the object.
            properties[43] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo(options, new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<bool>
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
                AttributeProviderFactory = () => typeof(global::Dock.Model.Mvvm.Core.DockableBase).GetProperty("ShowInSelector", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, binder: null, returnType: typeof(bool), types: global::System.Array.Empty<global::System.Type>(), modifiers: null),
            });
            // SelectorTitle is a nullable string like DockGroup: it can be written as null and
            // accepts a JSON null, with no flags added after creation.
            properties[44] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo(options, new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<string?>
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
                AttributeProviderFactory = () => typeof(global::Dock.Model.Mvvm.Core.DockableBase).GetProperty("SelectorTitle", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, binder: null, returnType: typeof(string), types: global::System.Array.Empty<global::System.Type>(), modifiers: null),
            });
            // Every index from 0 to 44 is assigned exactly once above, so the returned array has
            // no null slots and its order is the order used when writing JSON.
            return properties;
        }
    }
}
#pragma warning restore CS0219
