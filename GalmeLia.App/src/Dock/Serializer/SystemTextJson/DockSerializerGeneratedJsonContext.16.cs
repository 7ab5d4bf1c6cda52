/*
 * Builds the per-member System.Text.Json metadata that DockSerializerGeneratedJsonContext uses to
 * read and write TennisActionsPanel objects, so values move through direct getter and setter
 * delegates instead of runtime reflection. TennisActionsPanelPropInit fills a 44-slot array in
 * three groups: slot 0 is the panel's own Model entry, which is always ignored; slots 1 to 6 reach
 * members through a cast to Dock.Model.Mvvm.Controls.Tool; slots 7 to 43 reach members through a
 * cast to Dock.Model.Mvvm.Core.DockableBase. Each slot fills a JsonPropertyInfoValues<T> and
 * passes it, with the caller's JsonSerializerOptions, to
 * JsonMetadataServices.CreatePropertyInfo<T>, which binds the result to those options. No entry
 * sets a converter, a JSON name or number handling, so the options and type-level attributes
 * decide all three. Reflection appears only inside the AttributeProviderFactory lambdas.
 */
#nullable enable

using System;
using System.CodeDom.Compiler;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Text.Json.Serialization.Metadata;

namespace Dock.Serializer.SystemTextJson
{
    internal sealed partial class DockSerializerGeneratedJsonContext : JsonSerializerContext, IJsonTypeInfoResolver
    {
        #nullable disable annotations
        /// <summary>
        /// Returns a freshly allocated array on every call and caches nothing itself. The options
        /// passed in must be the instance the resulting metadata will belong to. Each
        /// CreatePropertyInfo call ties its result to that instance, and every slot leaves
        /// Converter null, so the converter for each member type is resolved from those same
        /// options.
        /// </summary>
        private static JsonPropertyInfo[] TennisActionsPanelPropInit(JsonSerializerOptions options)
        {
            // The length 44 must match the info blocks below, info0 through info43. Adding a block
            // without raising the length throws IndexOutOfRangeException at its assignment, and
            // removing one without lowering it leaves a null slot in the returned array. Array
            // order is also the order in which members are written, unless a JsonPropertyOrder
            // attribute on a member reorders them.
            var properties = new JsonPropertyInfo[44];

            // Model is described but never read or written. Its Getter and Setter are null,
            // IgnoreCondition is Always, and its attribute factory returns null instead of looking
            // up a PropertyInfo. It is the only slot whose DeclaringType is TennisActionsPanel
            // itself, and it is typed as plain object.
            var info0 = new JsonPropertyInfoValues<object>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::GalmeLia.App.Windows.TennisWindows.Panels.TennisActionsPanel),
                Converter = null,
                Getter = null,
                Setter = null,
                IgnoreCondition = JsonIgnoreCondition.Always,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = default,
                PropertyName = "Model",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => null
            };

            // Because this entry's IgnoreCondition is Always, it is skipped both when writing and
            // when matching JSON keys on read, whatever DefaultIgnoreCondition the options carry.
            // A Model key in incoming JSON is therefore not bound to any member of the panel.
            properties[0] = JsonMetadataServices.CreatePropertyInfo<object>(options, info0);

            // MdiBounds is typed DockRect, and slot 32 uses DockRect? for PinnedBounds.
            // typeof(DockRect?) only compiles for a value type, so DockRect is a struct. That
            // makes MdiBounds always hold a value to write, and a JSON null for it cannot be
            // stored, so the serializer throws a JsonException instead.
            var info1 = new JsonPropertyInfoValues<global::Dock.Model.Core.DockRect>
            {
                // JsonPropertyName is null here and in every other slot, so the JSON key is
                // PropertyName passed through the options' PropertyNamingPolicy. For example, a
                // camel-case policy turns MdiBounds into mdiBounds. If two slots end up with the
                // same key, the serializer throws InvalidOperationException when it configures the
                // type.
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::Dock.Model.Mvvm.Controls.Tool),
                Converter = null,
                Getter = static obj => ((global::Dock.Model.Mvvm.Controls.Tool)obj).MdiBounds,
                Setter = static (obj, value) => ((global::Dock.Model.Mvvm.Controls.Tool)obj).MdiBounds = value,
                IgnoreCondition = default,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = default,
                PropertyName = "MdiBounds",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(global::Dock.Model.Mvvm.Controls.Tool).GetProperty("MdiBounds", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic, null, typeof(global::Dock.Model.Core.DockRect), global::System.Array.Empty<global::System.Type>(), null)
            };

            // Converter is null, so CreatePropertyInfo leaves the choice of DockRect converter to
            // the options, or to a converter attribute on the type. Registering a custom DockRect
            // converter in the options therefore changes how both MdiBounds and PinnedBounds are
            // written.
            properties[1] = JsonMetadataServices.CreatePropertyInfo<global::Dock.Model.Core.DockRect>(options, info1);

            // The Getter and Setter cast the boxed instance to Tool before reaching MdiState. The
            // cast throws InvalidCastException if the object being handled is not a Tool, so slots
            // 1 to 6 only fit instances of Tool or a type derived from it. The lambdas are static
            // and capture nothing, so one delegate serves every instance.
            var info2 = new JsonPropertyInfoValues<global::Dock.Model.Core.MdiWindowState>
            {
                // The attribute factory searches Tool for an instance property named MdiState
                // whose type is exactly MdiWindowState and that has no index parameters. If that
                // member is renamed or retyped, GetProperty returns null and the member is treated
                // as having no attributes. No error is raised.
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::Dock.Model.Mvvm.Controls.Tool),
                Converter = null,
                Getter = static obj => ((global::Dock.Model.Mvvm.Controls.Tool)obj).MdiState,
                Setter = static (obj, value) => ((global::Dock.Model.Mvvm.Controls.Tool)obj).MdiState = value,
                IgnoreCondition = default,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = default,
                PropertyName = "MdiState",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(global::Dock.Model.Mvvm.Controls.Tool).GetProperty("MdiState", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic, null, typeof(global::Dock.Model.Core.MdiWindowState), global::System.Array.Empty<global::System.Type>(), null)
            };

            // No converter is given for MdiWindowState, so its JSON form depends on what the
            // options resolve for that type. Changing the options' converters changes the written
            // form, and JSON written the old way may then fail to read.
            properties[2] = JsonMetadataServices.CreatePropertyInfo<global::Dock.Model.Core.MdiWindowState>(options, info2);

            // MdiZIndex is an int read from a JSON number. With NumberHandling left at default, a
            // quoted number such as "3" is rejected unless the options allow reading numbers from
            // strings.
            var info3 = new JsonPropertyInfoValues<int>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::Dock.Model.Mvvm.Controls.Tool),
                Converter = null,
                Getter = static obj => ((global::Dock.Model.Mvvm.Controls.Tool)obj).MdiZIndex,
                Setter = static (obj, value) => ((global::Dock.Model.Mvvm.Controls.Tool)obj).MdiZIndex = value,
                IgnoreCondition = default,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = default,
                PropertyName = "MdiZIndex",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(global::Dock.Model.Mvvm.Controls.Tool).GetProperty("MdiZIndex", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic, null, typeof(int), global::System.Array.Empty<global::System.Type>(), null)
            };

            // An out-of-range value such as 2147483648 fails with a JsonException instead of
            // wrapping to a negative z-index. A fractional value such as 2.5 also fails, because
            // the int converter accepts only whole numbers.
            properties[3] = JsonMetadataServices.CreatePropertyInfo<int>(options, info3);

            // Booleans accept only the JSON literals true and false. A string "true" or a number 1
            // fails with a JsonException, and NumberHandling has no effect on bool members.
            var info4 = new JsonPropertyInfoValues<bool>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::Dock.Model.Mvvm.Controls.Tool),
                Converter = null,
                Getter = static obj => ((global::Dock.Model.Mvvm.Controls.Tool)obj).IsOpen,
                Setter = static (obj, value) => ((global::Dock.Model.Mvvm.Controls.Tool)obj).IsOpen = value,
                IgnoreCondition = default,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = default,
                PropertyName = "IsOpen",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(global::Dock.Model.Mvvm.Controls.Tool).GetProperty("IsOpen", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic, null, typeof(bool), global::System.Array.Empty<global::System.Type>(), null)
            };

            // IsOpen is written on every save with the default ignore condition. Under
            // WhenWritingDefault, a false value is left out of the output instead.
            properties[4] = JsonMetadataServices.CreatePropertyInfo<bool>(options, info4);

            // When a key such as IsActive is missing on read, the setter is never called, so the
            // property keeps whatever value the Tool constructor gave it.
            var info5 = new JsonPropertyInfoValues<bool>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::Dock.Model.Mvvm.Controls.Tool),
                Converter = null,
                Getter = static obj => ((global::Dock.Model.Mvvm.Controls.Tool)obj).IsActive,
                Setter = static (obj, value) => ((global::Dock.Model.Mvvm.Controls.Tool)obj).IsActive = value,
                IgnoreCondition = default,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = default,
                PropertyName = "IsActive",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(global::Dock.Model.Mvvm.Controls.Tool).GetProperty("IsActive", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic, null, typeof(bool), global::System.Array.Empty<global::System.Type>(), null)
            };

            // Under a WhenWritingDefault options setting, a false IsActive is omitted on write. On
            // read the constructed value then stays, so the round trip only returns false if the
            // constructor also starts at false.
            properties[5] = JsonMetadataServices.CreatePropertyInfo<bool>(options, info5);

            // IsSelected follows the same pattern as IsOpen and IsActive: Getter and Setter cast
            // to Tool, and the attribute lookup searches Tool for a bool property.
            var info6 = new JsonPropertyInfoValues<bool>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::Dock.Model.Mvvm.Controls.Tool),
                Converter = null,
                Getter = static obj => ((global::Dock.Model.Mvvm.Controls.Tool)obj).IsSelected,
                Setter = static (obj, value) => ((global::Dock.Model.Mvvm.Controls.Tool)obj).IsSelected = value,
                IgnoreCondition = default,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = default,
                PropertyName = "IsSelected",
                JsonPropertyName = null,
                AttributeProviderFactory = static () => typeof(global::Dock.Model.Mvvm.Controls.Tool).GetProperty("IsSelected", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic, null, typeof(bool), global::System.Array.Empty<global::System.Type>(), null)
            };

            // This is the last Tool-declared slot. From slot 7 on, every entry casts to
            // DockableBase instead, so the full list only works for an instance that is both a
            // Tool and a DockableBase.
            properties[6] = JsonMetadataServices.CreatePropertyInfo<bool>(options, info6);

            // Id is the first of 37 consecutive members read and written through a cast to
            // DockableBase. A wrong instance type throws InvalidCastException here just as it does
            // for the Tool casts.
            var info7 = new JsonPropertyInfoValues<string>
            {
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
                AttributeProviderFactory = static () => typeof(global::Dock.Model.Mvvm.Core.DockableBase).GetProperty("Id", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic, null, typeof(string), global::System.Array.Empty<global::System.Type>(), null)
            };

            // CreatePropertyInfo<string> binds the string converter from the options. The
            // following two assignments then adjust nullability on the finished JsonPropertyInfo,
            // so they must come after this call.
            properties[7] = JsonMetadataServices.CreatePropertyInfo<string>(options, info7);
            // IsGetNullable false marks Id as non-null when it is read off the object. With the
            // options' RespectNullableAnnotations turned on, writing a panel whose Id is null
            // throws instead of emitting null. With that option off, which is the default, this
            // flag changes nothing.
            properties[7].IsGetNullable = false;
            // IsSetNullable false makes a JSON null for Id be rejected on read when
            // RespectNullableAnnotations is on, rather than stored. Annotations are disabled in
            // this region, so these assignments are what carry Id's non-null contract to the
            // serializer.
            properties[7].IsSetNullable = false;

            // Title is one of only two strings here, the other being Id, that receive non-null
            // flags after creation. DockGroup and SelectorTitle, the other string members, accept
            // null in both directions.
            var info8 = new JsonPropertyInfoValues<string>
            {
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
                AttributeProviderFactory = static () => typeof(global::Dock.Model.Mvvm.Core.DockableBase).GetProperty("Title", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic, null, typeof(string), global::System.Array.Empty<global::System.Type>(), null)
            };

            // Title is created the same way as Id. Its nullability flags are likewise set on the
            // result rather than in info8, because JsonPropertyInfoValues has no setting for them.
            properties[8] = JsonMetadataServices.CreatePropertyInfo<string>(options, info8);
            // With RespectNullableAnnotations on, a null Title on the object makes serialization
            // throw a JsonException.
            properties[8].IsGetNullable = false;
            // With the same option on, {"Title": null} in the input throws on read instead of
            // leaving Title null. A missing Title key is a different case: the setter is not
            // called at all.
            properties[8].IsSetNullable = false;

            // Context is typed object. On write, the serializer uses the runtime type of the
            // value, and the context or options must be able to supply metadata for that type.
            var info9 = new JsonPropertyInfoValues<object>
            {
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
                AttributeProviderFactory = static () => typeof(global::Dock.Model.Mvvm.Core.DockableBase).GetProperty("Context", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic, null, typeof(object), global::System.Array.Empty<global::System.Type>(), null)
            };

            // On read, with default options, whatever JSON sits under Context comes back as a
            // JsonElement rather than as the type that was written. Code that casts Context after
            // loading must expect that.
            properties[9] = JsonMetadataServices.CreatePropertyInfo<object>(options, info9);

            // Owner is typed by the IDockable interface. On write, only members visible through
            // that declared type are emitted unless the options configure polymorphism for it.
            var info10 = new JsonPropertyInfoValues<global::Dock.Model.Core.IDockable>
            {
                // If the object reached through Owner leads back to this panel, the options'
                // ReferenceHandler decides the outcome. With none, writing recurses until MaxDepth
                // is exceeded and a JsonException is thrown. With Preserve, repeated objects
                // become $ref entries. With IgnoreCycles, the repeated value is written as null.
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
                AttributeProviderFactory = static () => typeof(global::Dock.Model.Mvvm.Core.DockableBase).GetProperty("Owner", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic, null, typeof(global::Dock.Model.Core.IDockable), global::System.Array.Empty<global::System.Type>(), null)
            };

            // On read, a non-null Owner needs a converter or polymorphism metadata for IDockable,
            // because the serializer cannot construct an interface and otherwise throws
            // NotSupportedException. A JSON null simply sets Owner to null.
            properties[10] = JsonMetadataServices.CreatePropertyInfo<global::Dock.Model.Core.IDockable>(options, info10);

            // OriginalOwner has the same IDockable type, so the rules for Owner on polymorphism,
            // cycles and interface construction apply to it unchanged.
            var info11 = new JsonPropertyInfoValues<global::Dock.Model.Core.IDockable>
            {
                // The Getter and Setter read and assign OriginalOwner independently of Owner.
                // Nothing in this metadata keeps the two in step, so they round-trip as whatever
                // each held.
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
                AttributeProviderFactory = static () => typeof(global::Dock.Model.Mvvm.Core.DockableBase).GetProperty("OriginalOwner", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic, null, typeof(global::Dock.Model.Core.IDockable), global::System.Array.Empty<global::System.Type>(), null)
            };

            // Both IDockable slots are created without a converter, so any polymorphism or
            // reference handling configured for IDockable in the options applies to both alike.
            properties[11] = JsonMetadataServices.CreatePropertyInfo<global::Dock.Model.Core.IDockable>(options, info11);

            // Factory is typed by the IFactory interface. It is written through that declared type
            // and, like Owner, needs a converter or polymorphism setup before a non-null JSON
            // value can be read back.
            var info12 = new JsonPropertyInfoValues<global::Dock.Model.Core.IFactory>
            {
                // Because the setter is public and non-null, reading JSON that contains a Factory
                // key replaces the instance the panel already had, including with null if the JSON
                // says null.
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
                AttributeProviderFactory = static () => typeof(global::Dock.Model.Mvvm.Core.DockableBase).GetProperty("Factory", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic, null, typeof(global::Dock.Model.Core.IFactory), global::System.Array.Empty<global::System.Type>(), null)
            };

            // With no converter here, the options' handling of IFactory decides whether Factory
            // round-trips, is written as a partial object, or fails on read.
            properties[12] = JsonMetadataServices.CreatePropertyInfo<global::Dock.Model.Core.IFactory>(options, info12);

            // IsEmpty is a plain bool exposed with both getter and setter, so it is written out
            // and restored like any other flag, not recomputed by this metadata.
            var info13 = new JsonPropertyInfoValues<bool>
            {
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
                AttributeProviderFactory = static () => typeof(global::Dock.Model.Mvvm.Core.DockableBase).GetProperty("IsEmpty", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic, null, typeof(bool), global::System.Array.Empty<global::System.Type>(), null)
            };

            // A JSON IsEmpty value overwrites whatever the object held after construction. Nothing
            // here checks it against the panel's actual contents.
            properties[13] = JsonMetadataServices.CreatePropertyInfo<bool>(options, info13);

            // IsCollapsable is another plain bool. Property names are matched case-sensitively on
            // read unless the options set PropertyNameCaseInsensitive, so a key spelled
            // iscollapsable is otherwise not bound.
            var info14 = new JsonPropertyInfoValues<bool>
            {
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
                AttributeProviderFactory = static () => typeof(global::Dock.Model.Mvvm.Core.DockableBase).GetProperty("IsCollapsable", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic, null, typeof(bool), global::System.Array.Empty<global::System.Type>(), null)
            };

            // A missing IsCollapsable key leaves the DockableBase constructor's value in place.
            properties[14] = JsonMetadataServices.CreatePropertyInfo<bool>(options, info14);

            // Proportion is a double. With default number handling, NaN and the infinities cannot
            // be written and the serializer throws. If the options allow named floating-point
            // literals, these are written as the strings "NaN", "Infinity" and "-Infinity" and
            // read back from them.
            var info15 = new JsonPropertyInfoValues<double>
            {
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
                AttributeProviderFactory = static () => typeof(global::Dock.Model.Mvvm.Core.DockableBase).GetProperty("Proportion", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic, null, typeof(double), global::System.Array.Empty<global::System.Type>(), null)
            };

            // Finite values round-trip exactly. For example, 0.25 is written as 0.25, and an input
            // written as 2.5e-1 also reads as 0.25.
            properties[15] = JsonMetadataServices.CreatePropertyInfo<double>(options, info15);

            // Dock is typed DockMode and has no converter here. A converter attribute on DockMode,
            // or a converter registered for it in the options, decides whether it is written as a
            // number or as a name.
            var info16 = new JsonPropertyInfoValues<global::Dock.Model.Core.DockMode>
            {
                // Dock is cast from DockableBase like the slots around it. Its attribute factory
                // matches on the exact type DockMode, so changing the member's type also breaks
                // the attribute lookup.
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
                AttributeProviderFactory = static () => typeof(global::Dock.Model.Mvvm.Core.DockableBase).GetProperty("Dock", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic, null, typeof(global::Dock.Model.Core.DockMode), global::System.Array.Empty<global::System.Type>(), null)
            };

            // Any converter the options register for DockMode applies here and anywhere else a
            // DockMode member is written through these options.
            properties[16] = JsonMetadataServices.CreatePropertyInfo<global::Dock.Model.Core.DockMode>(options, info16);

            // DockingState is typed DockingWindowState and is likewise left to the options for its
            // converter.
            var info17 = new JsonPropertyInfoValues<global::Dock.Model.Core.DockingWindowState>
            {
                // The same attribute lookup applies: GetProperty searches DockableBase for
                // DockingState with exactly the type DockingWindowState and no parameters.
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
                AttributeProviderFactory = static () => typeof(global::Dock.Model.Mvvm.Core.DockableBase).GetProperty("DockingState", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic, null, typeof(global::Dock.Model.Core.DockingWindowState), global::System.Array.Empty<global::System.Type>(), null)
            };

            // Changing how DockingWindowState is converted in the options changes this member's
            // written form, and previously written JSON may then stop reading.
            properties[17] = JsonMetadataServices.CreatePropertyInfo<global::Dock.Model.Core.DockingWindowState>(options, info17);

            // Column, Row, ColumnSpan and RowSpan are four independent ints. This metadata does
            // not check them against each other, so a span of 0 or a negative column is stored
            // exactly as given.
            var info18 = new JsonPropertyInfoValues<int>
            {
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
                AttributeProviderFactory = static () => typeof(global::Dock.Model.Mvvm.Core.DockableBase).GetProperty("Column", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic, null, typeof(int), global::System.Array.Empty<global::System.Type>(), null)
            };

            // Under WhenWritingDefault, a Column of 0 is omitted on write. On read the constructed
            // value stays, so the round trip returns 0 only if the constructor also yields 0.
            properties[18] = JsonMetadataServices.CreatePropertyInfo<int>(options, info18);

            // Row has the same int rules as MdiZIndex: a whole JSON number within int range, and a
            // quoted number only when the options allow reading numbers from strings.
            var info19 = new JsonPropertyInfoValues<int>
            {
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
                AttributeProviderFactory = static () => typeof(global::Dock.Model.Mvvm.Core.DockableBase).GetProperty("Row", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic, null, typeof(int), global::System.Array.Empty<global::System.Type>(), null)
            };

            // Row is read and written independently of Column. A JSON document may carry one
            // without the other, and the missing one keeps its constructed value.
            properties[19] = JsonMetadataServices.CreatePropertyInfo<int>(options, info19);

            // ColumnSpan is an int set through DockableBase and receives no clamping here. A JSON
            // value of -1 becomes -1 on the object.
            var info20 = new JsonPropertyInfoValues<int>
            {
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
                AttributeProviderFactory = static () => typeof(global::Dock.Model.Mvvm.Core.DockableBase).GetProperty("ColumnSpan", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic, null, typeof(int), global::System.Array.Empty<global::System.Type>(), null)
            };

            // Under WhenWritingDefault, a ColumnSpan of 0 is dropped on write and comes back as
            // whatever the constructor sets. A stored 0 can therefore return as a different
            // number.
            properties[20] = JsonMetadataServices.CreatePropertyInfo<int>(options, info20);

            // RowSpan follows ColumnSpan: an int with default number handling and no range check
            // in this metadata.
            var info21 = new JsonPropertyInfoValues<int>
            {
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
                AttributeProviderFactory = static () => typeof(global::Dock.Model.Mvvm.Core.DockableBase).GetProperty("RowSpan", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic, null, typeof(int), global::System.Array.Empty<global::System.Type>(), null)
            };

            // Slot 21 closes the four grid-position ints. Their order in the array, Column, Row,
            // ColumnSpan, RowSpan, is the order they appear in written JSON.
            properties[21] = JsonMetadataServices.CreatePropertyInfo<int>(options, info21);

            // IsSharedSizeScope is a bool flag restored directly through its setter. A missing key
            // leaves the constructed value unchanged.
            var info22 = new JsonPropertyInfoValues<bool>
            {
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
                AttributeProviderFactory = static () => typeof(global::Dock.Model.Mvvm.Core.DockableBase).GetProperty("IsSharedSizeScope", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic, null, typeof(bool), global::System.Array.Empty<global::System.Type>(), null)
            };

            // Only true or false is accepted. A JSON null for this non-nullable bool throws a
            // JsonException rather than being read as false.
            properties[22] = JsonMetadataServices.CreatePropertyInfo<bool>(options, info22);

            // CollapsedProportion is a double kept separately from Proportion, and each is written
            // and read without reference to the other.
            var info23 = new JsonPropertyInfoValues<double>
            {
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
                AttributeProviderFactory = static () => typeof(global::Dock.Model.Mvvm.Core.DockableBase).GetProperty("CollapsedProportion", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic, null, typeof(double), global::System.Array.Empty<global::System.Type>(), null)
            };

            // The double rules from Proportion apply here as well: NaN or infinity is writable
            // only with named floating-point literals allowed in the options.
            properties[23] = JsonMetadataServices.CreatePropertyInfo<double>(options, info23);

            // MinWidth and MaxWidth are separate doubles with no check tying them together. A JSON
            // pair of MinWidth 200 and MaxWidth 100 is stored exactly as given.
            var info24 = new JsonPropertyInfoValues<double>
            {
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
                AttributeProviderFactory = static () => typeof(global::Dock.Model.Mvvm.Core.DockableBase).GetProperty("MinWidth", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic, null, typeof(double), global::System.Array.Empty<global::System.Type>(), null)
            };

            // A MinWidth of 0 is written as 0 under default settings. Under WhenWritingDefault it
            // is omitted, leaving the constructed value on read.
            properties[24] = JsonMetadataServices.CreatePropertyInfo<double>(options, info24);

            // If MaxWidth holds positive infinity, writing it throws unless the options allow
            // named floating-point literals. With that option, it appears as the string
            // "Infinity".
            var info25 = new JsonPropertyInfoValues<double>
            {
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
                AttributeProviderFactory = static () => typeof(global::Dock.Model.Mvvm.Core.DockableBase).GetProperty("MaxWidth", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic, null, typeof(double), global::System.Array.Empty<global::System.Type>(), null)
            };

            // This slot describes a separate member from MinWidth, and the two are written in
            // array order: MinWidth first, then MaxWidth.
            properties[25] = JsonMetadataServices.CreatePropertyInfo<double>(options, info25);

            // MinHeight mirrors MinWidth: a double with no ordering rule against MaxHeight in this
            // metadata.
            var info26 = new JsonPropertyInfoValues<double>
            {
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
                AttributeProviderFactory = static () => typeof(global::Dock.Model.Mvvm.Core.DockableBase).GetProperty("MinHeight", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic, null, typeof(double), global::System.Array.Empty<global::System.Type>(), null)
            };

            // Finite values round-trip exactly. Non-finite ones depend on the options' number
            // handling, as with Proportion.
            properties[26] = JsonMetadataServices.CreatePropertyInfo<double>(options, info26);

            // MaxHeight has the same infinity rule as MaxWidth. It is written only as a number
            // unless named literals are allowed.
            var info27 = new JsonPropertyInfoValues<double>
            {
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
                AttributeProviderFactory = static () => typeof(global::Dock.Model.Mvvm.Core.DockableBase).GetProperty("MaxHeight", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic, null, typeof(double), global::System.Array.Empty<global::System.Type>(), null)
            };

            // Slot 27 ends the four size limits. Each is set independently on read, so a JSON
            // document carrying only MaxHeight changes that member alone.
            properties[27] = JsonMetadataServices.CreatePropertyInfo<double>(options, info27);

            // CanClose begins a run of bool permission flags on DockableBase. Each is written and
            // restored as stored, and none is derived from another by this metadata.
            var info28 = new JsonPropertyInfoValues<bool>
            {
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
                AttributeProviderFactory = static () => typeof(global::Dock.Model.Mvvm.Core.DockableBase).GetProperty("CanClose", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic, null, typeof(bool), global::System.Array.Empty<global::System.Type>(), null)
            };

            // Like other bools, CanClose throws on JSON null or quoted text. A missing key leaves
            // the constructed value in place.
            properties[28] = JsonMetadataServices.CreatePropertyInfo<bool>(options, info28);

            // CanPin is an independent bool. Its value is not compared with
            // KeepPinnedDockableVisible or the pinned members that follow.
            var info29 = new JsonPropertyInfoValues<bool>
            {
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
                AttributeProviderFactory = static () => typeof(global::Dock.Model.Mvvm.Core.DockableBase).GetProperty("CanPin", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic, null, typeof(bool), global::System.Array.Empty<global::System.Type>(), null)
            };

            // Under WhenWritingDefault, a false CanPin is omitted, so reading it back yields the
            // constructor's value rather than false.
            properties[29] = JsonMetadataServices.CreatePropertyInfo<bool>(options, info29);

            // KeepPinnedDockableVisible is another independent bool. Its Getter and Setter cast to
            // DockableBase exactly as its neighbours do.
            var info30 = new JsonPropertyInfoValues<bool>
            {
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
                AttributeProviderFactory = static () => typeof(global::Dock.Model.Mvvm.Core.DockableBase).GetProperty("KeepPinnedDockableVisible", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic, null, typeof(bool), global::System.Array.Empty<global::System.Type>(), null)
            };

            // It is written after CanPin and before the pinned-mode and pinned-bounds members,
            // following array order.
            properties[30] = JsonMetadataServices.CreatePropertyInfo<bool>(options, info30);

            // PinnedDockDisplayModeOverride is a nullable value type, so it can hold no value at
            // all. A missing key leaves the setter uncalled and the constructed value stays, while
            // an explicit JSON null calls the setter with null.
            var info31 = new JsonPropertyInfoValues<global::Dock.Model.Core.PinnedDockDisplayMode?>
            {
                // The attribute lookup passes typeof(PinnedDockDisplayMode?), so it matches only a
                // member of the nullable type. Making the member non-nullable would leave it
                // without attributes.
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
                AttributeProviderFactory = static () => typeof(global::Dock.Model.Mvvm.Core.DockableBase).GetProperty("PinnedDockDisplayModeOverride", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic, null, typeof(global::Dock.Model.Core.PinnedDockDisplayMode?), global::System.Array.Empty<global::System.Type>(), null)
            };

            // When the value is present, the options' converter for PinnedDockDisplayMode writes
            // it. When it is empty, JSON null is written unless the options ignore nulls.
            properties[31] = JsonMetadataServices.CreatePropertyInfo<global::Dock.Model.Core.PinnedDockDisplayMode?>(options, info31);

            // PinnedBounds, unlike MdiBounds in slot 1, is a nullable DockRect. When empty it is
            // written as JSON null, unless DefaultIgnoreCondition is WhenWritingNull or
            // WhenWritingDefault, in which case the key is omitted.
            var info32 = new JsonPropertyInfoValues<global::Dock.Model.Core.DockRect?>
            {
                // On read, a JSON null sets PinnedBounds to no value, and an object is converted
                // with the options' DockRect converter and wrapped.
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
                AttributeProviderFactory = static () => typeof(global::Dock.Model.Mvvm.Core.DockableBase).GetProperty("PinnedBounds", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic, null, typeof(global::Dock.Model.Core.DockRect?), global::System.Array.Empty<global::System.Type>(), null)
            };

            // CreatePropertyInfo is instantiated for DockRect? rather than DockRect, so this
            // slot's converter handles the null case itself before delegating to the DockRect
            // converter.
            properties[32] = JsonMetadataServices.CreatePropertyInfo<global::Dock.Model.Core.DockRect?>(options, info32);

            // CanFloat is a plain bool flag with the same read rules as CanClose.
            var info33 = new JsonPropertyInfoValues<bool>
            {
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
                AttributeProviderFactory = static () => typeof(global::Dock.Model.Mvvm.Core.DockableBase).GetProperty("CanFloat", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic, null, typeof(bool), global::System.Array.Empty<global::System.Type>(), null)
            };

            // A missing CanFloat key leaves the constructed value. Only the literals true and
            // false are accepted when the key is present.
            properties[33] = JsonMetadataServices.CreatePropertyInfo<bool>(options, info33);

            // CanDrag and CanDrop are separate flags. The JSON may set one without the other, and
            // this metadata does not relate them.
            var info34 = new JsonPropertyInfoValues<bool>
            {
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
                AttributeProviderFactory = static () => typeof(global::Dock.Model.Mvvm.Core.DockableBase).GetProperty("CanDrag", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic, null, typeof(bool), global::System.Array.Empty<global::System.Type>(), null)
            };

            // CanDrag is written in array order after CanFloat. A false value is omitted only when
            // the options ignore default values.
            properties[34] = JsonMetadataServices.CreatePropertyInfo<bool>(options, info34);

            // CanDrop follows the same bool rules, reached through the DockableBase cast.
            var info35 = new JsonPropertyInfoValues<bool>
            {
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
                AttributeProviderFactory = static () => typeof(global::Dock.Model.Mvvm.Core.DockableBase).GetProperty("CanDrop", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic, null, typeof(bool), global::System.Array.Empty<global::System.Type>(), null)
            };

            // JSON null for CanDrop throws, because the member type is a non-nullable bool.
            properties[35] = JsonMetadataServices.CreatePropertyInfo<bool>(options, info35);

            // CanDockAsDocument is the last flag in this run and is read and written like the
            // others.
            var info36 = new JsonPropertyInfoValues<bool>
            {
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
                AttributeProviderFactory = static () => typeof(global::Dock.Model.Mvvm.Core.DockableBase).GetProperty("CanDockAsDocument", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic, null, typeof(bool), global::System.Array.Empty<global::System.Type>(), null)
            };

            // Its attribute lookup searches DockableBase for a bool named CanDockAsDocument. A
            // rename leaves it silently without attributes.
            properties[36] = JsonMetadataServices.CreatePropertyInfo<bool>(options, info36);

            // DockCapabilityOverrides is stored as a single member of its own type and handled
            // entirely by whatever converter the options resolve for that type.
            var info37 = new JsonPropertyInfoValues<global::Dock.Model.Core.DockCapabilityOverrides>
            {
                // The Setter replaces the whole DockCapabilityOverrides value on read. No merging
                // with the value already present on the object takes place here.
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
                AttributeProviderFactory = static () => typeof(global::Dock.Model.Mvvm.Core.DockableBase).GetProperty("DockCapabilityOverrides", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic, null, typeof(global::Dock.Model.Core.DockCapabilityOverrides), global::System.Array.Empty<global::System.Type>(), null)
            };

            // No nullability flags are set after creation, so a JSON null is passed to the setter
            // whenever the resolved converter allows it.
            properties[37] = JsonMetadataServices.CreatePropertyInfo<global::Dock.Model.Core.DockCapabilityOverrides>(options, info37);

            // IsModified is restored from JSON like any other bool, so a document saved with true
            // brings the flag back as true after loading.
            var info38 = new JsonPropertyInfoValues<bool>
            {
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
                AttributeProviderFactory = static () => typeof(global::Dock.Model.Mvvm.Core.DockableBase).GetProperty("IsModified", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic, null, typeof(bool), global::System.Array.Empty<global::System.Type>(), null)
            };

            // A missing IsModified key leaves the constructed value, and under WhenWritingDefault
            // a false value is never written.
            properties[38] = JsonMetadataServices.CreatePropertyInfo<bool>(options, info38);

            // DockGroup is a string without the non-null flags that Id and Title receive. A null
            // DockGroup is written as JSON null, or omitted when the options ignore nulls, and a
            // JSON null is stored as null.
            var info39 = new JsonPropertyInfoValues<string>
            {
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
                AttributeProviderFactory = static () => typeof(global::Dock.Model.Mvvm.Core.DockableBase).GetProperty("DockGroup", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic, null, typeof(string), global::System.Array.Empty<global::System.Type>(), null)
            };

            // An empty string and null stay distinct here: "" is written and read back as "",
            // while a missing key leaves the constructed value.
            properties[39] = JsonMetadataServices.CreatePropertyInfo<string>(options, info39);

            // AllowedDockOperations is typed DockOperationMask. Its JSON form comes from the
            // converter the options resolve for that type.
            var info40 = new JsonPropertyInfoValues<global::Dock.Model.Core.DockOperationMask>
            {
                // Both mask members cast to DockableBase and match their attribute lookup on the
                // exact type DockOperationMask.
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
                AttributeProviderFactory = static () => typeof(global::Dock.Model.Mvvm.Core.DockableBase).GetProperty("AllowedDockOperations", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic, null, typeof(global::Dock.Model.Core.DockOperationMask), global::System.Array.Empty<global::System.Type>(), null)
            };

            // Any converter registered for DockOperationMask in the options applies to this slot
            // and to slot 41 alike.
            properties[40] = JsonMetadataServices.CreatePropertyInfo<global::Dock.Model.Core.DockOperationMask>(options, info40);

            // AllowedDropOperations has the same type as AllowedDockOperations but is stored
            // separately. Reading one never changes the other.
            var info41 = new JsonPropertyInfoValues<global::Dock.Model.Core.DockOperationMask>
            {
                // The Getter and Setter reach AllowedDropOperations directly on DockableBase with
                // no conversion between the two masks.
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
                AttributeProviderFactory = static () => typeof(global::Dock.Model.Mvvm.Core.DockableBase).GetProperty("AllowedDropOperations", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic, null, typeof(global::Dock.Model.Core.DockOperationMask), global::System.Array.Empty<global::System.Type>(), null)
            };

            // Under WhenWritingDefault, a mask equal to its type's default value is omitted, and
            // the constructed value returns on read.
            properties[41] = JsonMetadataServices.CreatePropertyInfo<global::Dock.Model.Core.DockOperationMask>(options, info41);

            // ShowInSelector is a plain bool with the usual rules: only true or false, and no
            // string or numeric forms.
            var info42 = new JsonPropertyInfoValues<bool>
            {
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
                AttributeProviderFactory = static () => typeof(global::Dock.Model.Mvvm.Core.DockableBase).GetProperty("ShowInSelector", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic, null, typeof(bool), global::System.Array.Empty<global::System.Type>(), null)
            };

            // A missing ShowInSelector key keeps the value set at construction.
            properties[42] = JsonMetadataServices.CreatePropertyInfo<bool>(options, info42);

            // SelectorTitle is a string with no nullability flags, so like DockGroup it carries
            // null through both directions.
            var info43 = new JsonPropertyInfoValues<string>
            {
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
                AttributeProviderFactory = static () => typeof(global::Dock.Model.Mvvm.Core.DockableBase).GetProperty("SelectorTitle", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic, null, typeof(string), global::System.Array.Empty<global::System.Type>(), null)
            };

            // This is the final slot. Slot 43 is the last index the length of 44 allows, so a
            // further member needs the array length raised first.
            properties[43] = JsonMetadataServices.CreatePropertyInfo<string>(options, info43);

            // The caller receives every slot filled, 0 through 43, including the ignored Model
            // entry at slot 0.
            return properties;
        }
        #nullable restore annotations
    }
}
