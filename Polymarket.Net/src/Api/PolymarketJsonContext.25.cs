/*
 * Describes to System.Text.Json how to read and write three session types without reflection: the
 * revocation request, a session signer, and the response that lists signers. Each type has up to
 * four parts. A cached public accessor, a Create_ factory that assembles JsonTypeInfo from
 * property and constructor-parameter tables, a property table, and a hand-written serialize
 * handler that writes JSON directly. Deserialization builds objects through an initializer
 * delegate that reads a positional argument array, so each property table and its parameter table
 * must agree on names and order. Every type info built here records this context as its
 * originating resolver.
 */
using Polymarket.Net.Api.Data;
using Polymarket.Net.Api.Models;
using Polymarket.Net.Api.Sessions;
using System;
using System.Collections.Generic;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Text.Json.Serialization.Metadata;

namespace Polymarket.Net.Api
{
    public partial class PolymarketJsonContext: JsonSerializerContext, IJsonTypeInfoResolver
    {
        #region Property Metadata
        /// <summary>
        /// Builds the five property descriptors for the revocation request, each a string mapped
        /// from a PascalCase member to a camelCase JSON name. The array index is the property order
        /// the serializer uses.
        /// </summary>
        private static JsonPropertyInfo[] PolySessionRevocationRequestPropInit(JsonSerializerOptions options)
        {
            // The size must match the number of slots filled below. A sixth property would need
            // both a larger array and a matching constructor-parameter entry.
            var props = new JsonPropertyInfo[5]; 
            // The Getter casts the boxed object back to the request type to read WalletAddress.
            // The Setter always throws because the member is init-only, so reads must go through
            // the parameterized creator and never assign after construction.
            props[0] = JsonMetadataServices.CreatePropertyInfo<string>(options, new JsonPropertyInfoValues<string> { IsProperty = true, IsPublic = true, IsVirtual = false, DeclaringType = typeof(global::Polymarket.Net.Api.Sessions.PolySessionRevocationRequest), Converter = null, Getter = static obj => ((global::Polymarket.Net.Api.Sessions.PolySessionRevocationRequest)obj).WalletAddress, Setter = static (obj, value) => throw new InvalidOperationException("Setting init-only properties is not supported in source generation mode."), IgnoreCondition = default, HasJsonInclude = false, IsExtensionData = false, NumberHandling = default, PropertyName = "WalletAddress", JsonPropertyName = "walletAddress", AttributeProviderFactory = static () => typeof(global::Polymarket.Net.Api.Sessions.PolySessionRevocationRequest).GetProperty("WalletAddress", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, null, typeof(string), global::System.Array.Empty<global::System.Type>(), null) });
            // Marking the property required makes deserialization fail when the JSON object lacks
            // walletAddress. The same flag is set on all five properties, so a payload missing any
            // one of them is rejected.
            props[0].IsRequired = true;
            // Non-nullable get and set mean the serializer treats a JSON null for this string as a
            // nullability violation when the options enforce nullable annotations.
            props[0].IsGetNullable = false;
            props[0].IsSetNullable = false;
            props[1] = JsonMetadataServices.CreatePropertyInfo<string>(options, new JsonPropertyInfoValues<string> { IsProperty = true, IsPublic = true, IsVirtual = false, DeclaringType = typeof(global::Polymarket.Net.Api.Sessions.PolySessionRevocationRequest), Converter = null, Getter = static obj => ((global::Polymarket.Net.Api.Sessions.PolySessionRevocationRequest)obj).SessionSignerAddress, Setter = static (obj, value) => throw new InvalidOperationException("Setting init-only properties is not supported in source generation mode."), IgnoreCondition = default, HasJsonInclude = false, IsExtensionData = false, NumberHandling = default, PropertyName = "SessionSignerAddress", JsonPropertyName = "sessionSignerAddress", AttributeProviderFactory = static () => typeof(global::Polymarket.Net.Api.Sessions.PolySessionRevocationRequest).GetProperty("SessionSignerAddress", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, null, typeof(string), global::System.Array.Empty<global::System.Type>(), null) });
            props[1].IsRequired = true;
            props[1].IsGetNullable = false;
            props[1].IsSetNullable = false;
            props[2] = JsonMetadataServices.CreatePropertyInfo<string>(options, new JsonPropertyInfoValues<string> { IsProperty = true, IsPublic = true, IsVirtual = false, DeclaringType = typeof(global::Polymarket.Net.Api.Sessions.PolySessionRevocationRequest), Converter = null, Getter = static obj => ((global::Polymarket.Net.Api.Sessions.PolySessionRevocationRequest)obj).Nonce, Setter = static (obj, value) => throw new InvalidOperationException("Setting init-only properties is not supported in source generation mode."), IgnoreCondition = default, HasJsonInclude = false, IsExtensionData = false, NumberHandling = default, PropertyName = "Nonce", JsonPropertyName = "nonce", AttributeProviderFactory = static () => typeof(global::Polymarket.Net.Api.Sessions.PolySessionRevocationRequest).GetProperty("Nonce", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, null, typeof(string), global::System.Array.Empty<global::System.Type>(), null) });
            props[2].IsRequired = true;
            props[2].IsGetNullable = false;
            props[2].IsSetNullable = false;
            props[3] = JsonMetadataServices.CreatePropertyInfo<string>(options, new JsonPropertyInfoValues<string> { IsProperty = true, IsPublic = true, IsVirtual = false, DeclaringType = typeof(global::Polymarket.Net.Api.Sessions.PolySessionRevocationRequest), Converter = null, Getter = static obj => ((global::Polymarket.Net.Api.Sessions.PolySessionRevocationRequest)obj).Deadline, Setter = static (obj, value) => throw new InvalidOperationException("Setting init-only properties is not supported in source generation mode."), IgnoreCondition = default, HasJsonInclude = false, IsExtensionData = false, NumberHandling = default, PropertyName = "Deadline", JsonPropertyName = "deadline", AttributeProviderFactory = static () => typeof(global::Polymarket.Net.Api.Sessions.PolySessionRevocationRequest).GetProperty("Deadline", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, null, typeof(string), global::System.Array.Empty<global::System.Type>(), null) });
            props[3].IsRequired = true;
            props[3].IsGetNullable = false;
            props[3].IsSetNullable = false;
            props[4] = JsonMetadataServices.CreatePropertyInfo<string>(options, new JsonPropertyInfoValues<string> { IsProperty = true, IsPublic = true, IsVirtual = false, DeclaringType = typeof(global::Polymarket.Net.Api.Sessions.PolySessionRevocationRequest), Converter = null, Getter = static obj => ((global::Polymarket.Net.Api.Sessions.PolySessionRevocationRequest)obj).Signature, Setter = static (obj, value) => throw new InvalidOperationException("Setting init-only properties is not supported in source generation mode."), IgnoreCondition = default, HasJsonInclude = false, IsExtensionData = false, NumberHandling = default, PropertyName = "Signature", JsonPropertyName = "signature", AttributeProviderFactory = static () => typeof(global::Polymarket.Net.Api.Sessions.PolySessionRevocationRequest).GetProperty("Signature", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, null, typeof(string), global::System.Array.Empty<global::System.Type>(), null) });
            props[4].IsRequired = true;
            props[4].IsGetNullable = false;
            props[4].IsSetNullable = false;
            // Returns the filled array, which the serializer reads by index and pairs with the
            // constructor parameters by name.
            return props;
        }

        /// <summary>
        /// Writes the request straight to the writer instead of walking the property table, keeping
        /// the same member order: walletAddress, sessionSignerAddress, nonce, deadline, signature.
        /// </summary>
        private void PolySessionRevocationRequestSerializeHandler(Utf8JsonWriter writer, PolySessionRevocationRequest? value)
        {
            // A null request becomes the JSON literal null rather than an empty object.
            if (value is null)
            {
                writer.WriteNullValue();
                return;
            }
            // Each member is written only when its value is non-null, even though the properties
            // are marked required for reading. For example, a request with a null Nonce produces
            // an object with four members and no nonce key. A later read of that output would then
            // fail the required check.
            writer.WriteStartObject();
            {
                // The value is read into a local once so the null check and the write see the same
                // value.
                string? value_WalletAddress = value.WalletAddress;
                if (value_WalletAddress != null)
                {
                    writer.WriteString(PropName_walletAddress, value_WalletAddress);
                }
                string? value_SessionSignerAddress = value.SessionSignerAddress;
                if (value_SessionSignerAddress != null)
                {
                    writer.WriteString(PropName_sessionSignerAddress, value_SessionSignerAddress);
                }
                string? value_Nonce = value.Nonce;
                if (value_Nonce != null)
                {
                    writer.WriteString(PropName_nonce, value_Nonce);
                }
                string? value_Deadline = value.Deadline;
                if (value_Deadline != null)
                {
                    writer.WriteString(PropName_deadline, value_Deadline);
                }
                string? value_Signature = value.Signature;
                if (value_Signature != null)
                {
                    writer.WriteString(PropName_signature, value_Signature);
                }
            }
            writer.WriteEndObject();
        }

        /// <summary>
        /// Lists the constructor-style parameters the creator fills, one per property. Position is
        /// the index into the args array the serializer passes in, so it must match the order the
        /// creator reads. IsMemberInitializer marks each one as set through an object initializer,
        /// not a real constructor argument.
        /// </summary>
        private static JsonParameterInfoValues[] PolySessionRevocationRequestCtorParamInit() => new JsonParameterInfoValues[]
        {
            new()
            {
                // The Name must equal the property's PropertyName so the serializer can pair the
                // JSON value for walletAddress with this slot.
                Name = "WalletAddress",
                ParameterType = typeof(string),
                Position = 0,
                IsNullable = false,
                IsMemberInitializer = true
            },
            new()
            {
                Name = "SessionSignerAddress",
                ParameterType = typeof(string),
                Position = 1,
                IsNullable = false,
                IsMemberInitializer = true
            },
            new()
            {
                Name = "Nonce",
                ParameterType = typeof(string),
                Position = 2,
                IsNullable = false,
                IsMemberInitializer = true
            },
            new()
            {
                Name = "Deadline",
                ParameterType = typeof(string),
                Position = 3,
                IsNullable = false,
                IsMemberInitializer = true
            },
            new()
            {
                Name = "Signature",
                ParameterType = typeof(string),
                Position = 4,
                IsNullable = false,
                IsMemberInitializer = true
            }
        };
        /// <summary>
        /// Returns the signer's type info, asking the options for it on first use and then keeping
        /// it in the backing field. Later accesses skip the lookup. The cast holds because the
        /// options resolve this type through this context.
        /// </summary>
        public JsonTypeInfo<PolySessionSigner> PolySessionSigner => _PolySessionSigner ??= (JsonTypeInfo<PolySessionSigner>)Options.GetTypeInfo(typeof(PolySessionSigner));

        /// <summary>
        /// Builds the signer's type info, either from a converter supplied at runtime or from the
        /// metadata tables in this file.
        /// </summary>
        private JsonTypeInfo<PolySessionSigner> Create_PolySessionSigner(JsonSerializerOptions options)
        {
            // If the options hold a custom converter for PolySessionSigner, that converter's type
            // info is used as-is. The metadata build below is then skipped, along with its
            // serialize handler.
            if (!TryGetTypeInfoForRuntimeCustomConverter<PolySessionSigner>(options, out JsonTypeInfo<PolySessionSigner> objectInfo))
            {
                // ObjectCreator is null, so there is no parameterless path. Deserialization
                // collects values into args and calls the initializer delegate: args[0] is
                // Address, args[1] is ValidUntil unboxed to long, and args[2] is Scopes. These
                // indices come from the Position values in PolySessionSignerCtorParamInit.
                JsonObjectInfoValues<PolySessionSigner> objectInfo2 = new JsonObjectInfoValues<PolySessionSigner>
                {
                    ObjectCreator = null,
                    ObjectWithParameterizedConstructorCreator = static args => new global::Polymarket.Net.Api.Sessions.PolySessionSigner { Address = ((string?)args[0])!, ValidUntil = (long)args[1]!, Scopes = ((global::System.Collections.Generic.List<string>?)args[2])! },
                    PropertyMetadataInitializer = _ => PolySessionSignerPropInit(options),
                    ConstructorParameterMetadataInitializer = PolySessionSignerCtorParamInit,
                    ConstructorAttributeProviderFactory = static () => typeof(global::Polymarket.Net.Api.Sessions.PolySessionSigner).GetConstructor(global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, null, global::System.Array.Empty<global::System.Type>(), null),
                    SerializeHandler = PolySessionSignerSerializeHandler
                };
                // Creates the type info from the collected delegates. The property and parameter
                // tables are supplied as initializers, so they are built when the serializer first
                // needs them.
                objectInfo = JsonMetadataServices.CreateObjectInfo(options, objectInfo2);
                // Default number handling means valid_until is read and written only as a JSON
                // number, not as a quoted string.
                objectInfo.NumberHandling = default;
            }
            // Set on both branches, so the converter-based info also records this context as its
            // source.
            objectInfo.OriginatingResolver = this;
            return objectInfo;
        }

        /// <summary>
        /// Writes a signer as an object with address, valid_until and scopes in that order. A null
        /// signer is written as JSON null.
        /// </summary>
        private void PolySessionSignerSerializeHandler(Utf8JsonWriter writer, PolySessionSigner? value)
        {
            if (value is null)
            {
                writer.WriteNullValue();
                return;
            }
            writer.WriteStartObject();
            {
                string? value_Address = value.Address;
                if (value_Address != null)
                {
                    writer.WriteString(PropName_address, value_Address);
                }
                // ValidUntil is a long and has no null case, so it is always written. For example,
                // a value of 12345 produces "valid_until":12345.
                writer.WriteNumber(PropName_valid_until, value.ValidUntil);
                // Scopes is omitted when null. Otherwise its name is written first and
                // ListStringSerializeHandler writes the array, so an empty list becomes
                // "scopes":[].
                List<string>? value_Scopes = value.Scopes;
                if (value_Scopes != null)
                {
                    writer.WritePropertyName(PropName_scopes);
                    ListStringSerializeHandler(writer, value_Scopes);
                }
            }
            writer.WriteEndObject();
        }

        /// <summary>
        /// Parameter slots for the signer initializer. Address and Scopes accept null, while
        /// ValidUntil, a value type, does not.
        /// </summary>
        private static JsonParameterInfoValues[] PolySessionSignerCtorParamInit() => new JsonParameterInfoValues[]
        {
            new()
            {
                // Pairs with the Address property by name, and its position 0 is the args index
                // the creator reads.
                Name = "Address",
                ParameterType = typeof(string),
                Position = 0,
                IsNullable = true,
                IsMemberInitializer = true
            },
            new()
            {
                Name = "ValidUntil",
                ParameterType = typeof(long),
                Position = 1,
                IsNullable = false,
                IsMemberInitializer = true
            },
            new()
            {
                Name = "Scopes",
                ParameterType = typeof(List<string>),
                Position = 2,
                IsNullable = true,
                IsMemberInitializer = true
            }
        };
        /// <summary>
        /// Builds the signer's three property descriptors. None is marked required, so a JSON
        /// object missing address, valid_until or scopes still deserializes, with the absent slots
        /// left at their default values.
        /// </summary>
        private static JsonPropertyInfo[] PolySessionSignerPropInit(JsonSerializerOptions options)
        {
            // Three slots, matching the three constructor parameters declared for this type.
            JsonPropertyInfo[] props = new JsonPropertyInfo[3];
            // Maps Address to the JSON name "address". Like the other properties here, its Setter
            // throws, so values arrive only through the initializer delegate.
            props[0] = JsonMetadataServices.CreatePropertyInfo<string>(options,
                new JsonPropertyInfoValues<string>
                {
                    IsProperty = true,
                    IsPublic = true,
                    IsVirtual = false,
                    DeclaringType = typeof(global::Polymarket.Net.Api.Sessions.PolySessionSigner),
                    Converter = null,
                    Getter = static obj => ((global::Polymarket.Net.Api.Sessions.PolySessionSigner)obj).Address,
                    Setter = static (obj, value) => throw new InvalidOperationException("Setting init-only properties is not supported in source generation mode."),
                    IgnoreCondition = default,
                    HasJsonInclude = false,
                    IsExtensionData = false,
                    NumberHandling = default,
                    PropertyName = "Address",
                    JsonPropertyName = "address",
                    AttributeProviderFactory = static () => typeof(global::Polymarket.Net.Api.Sessions.PolySessionSigner).GetProperty("Address", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, null, typeof(string), global::System.Array.Empty<global::System.Type>(), null)
                });
            // ValidUntil is typed as long and uses the snake_case JSON name "valid_until", unlike
            // the camelCase names of the other two signer properties.
            props[1] = JsonMetadataServices.CreatePropertyInfo<long>(options,
                new JsonPropertyInfoValues<long>
                {
                    IsProperty = true,
                    IsPublic = true,
                    IsVirtual = false,
                    DeclaringType = typeof(global::Polymarket.Net.Api.Sessions.PolySessionSigner),
                    Converter = null,
                    Getter = static obj => ((global::Polymarket.Net.Api.Sessions.PolySessionSigner)obj).ValidUntil,
                    Setter = static (obj, value) => throw new InvalidOperationException("Setting init-only properties is not supported in source generation mode."),
                    IgnoreCondition = default,
                    HasJsonInclude = false,
                    IsExtensionData = false,
                    NumberHandling = default,
                    PropertyName = "ValidUntil",
                    JsonPropertyName = "valid_until",
                    AttributeProviderFactory = static () => typeof(global::Polymarket.Net.Api.Sessions.PolySessionSigner).GetProperty("ValidUntil", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, null, typeof(long), global::System.Array.Empty<global::System.Type>(), null)
                });
            // Scopes is a List<string> read from the JSON array "scopes". Its descriptor uses the
            // options' default list handling because Converter is null.
            props[2] = JsonMetadataServices.CreatePropertyInfo<List<string>>(options,
                new JsonPropertyInfoValues<List<string>>
                {
                    IsProperty = true,
                    IsPublic = true,
                    IsVirtual = false,
                    DeclaringType = typeof(global::Polymarket.Net.Api.Sessions.PolySessionSigner),
                    Converter = null,
                    Getter = static obj => ((global::Polymarket.Net.Api.Sessions.PolySessionSigner)obj).Scopes,
                    Setter = static (obj, value) => throw new InvalidOperationException("Setting init-only properties is not supported in source generation mode."),
                    IgnoreCondition = default,
                    HasJsonInclude = false,
                    IsExtensionData = false,
                    NumberHandling = default,
                    PropertyName = "Scopes",
                    JsonPropertyName = "scopes",
                    AttributeProviderFactory = static () => typeof(global::Polymarket.Net.Api.Sessions.PolySessionSigner).GetProperty("Scopes", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, null, typeof(List<string>), global::System.Array.Empty<global::System.Type>(), null)
                });
            // Index order here (address, valid_until, scopes) matches both the serialize handler
            // and the parameter positions.
            return props;
        }

        /// <summary>
        /// Lazily resolves and caches the type info for the signers response, following the same
        /// pattern as the signer accessor.
        /// </summary>
        public JsonTypeInfo<PolySessionSignersResponse> PolySessionSignersResponse => _PolySessionSignersResponse ??= (JsonTypeInfo<PolySessionSignersResponse>)Options.GetTypeInfo(typeof(PolySessionSignersResponse));

        /// <summary>
        /// Builds the response's type info, mirroring the signer factory but for the
        /// wallet-and-signers shape.
        /// </summary>
        private JsonTypeInfo<PolySessionSignersResponse> Create_PolySessionSignersResponse(JsonSerializerOptions options)
        {
            // A runtime custom converter for PolySessionSignersResponse takes precedence over the
            // metadata build below.
            if (!TryGetTypeInfoForRuntimeCustomConverter<PolySessionSignersResponse>(options, out JsonTypeInfo<PolySessionSignersResponse> objectInfo))
            {
                // The initializer delegate reads args[0] as Wallet and args[1] as the Signers
                // list. The nested PolySessionSigner elements are read through the signer type
                // info above.
                JsonObjectInfoValues<PolySessionSignersResponse> objectInfo2 = new JsonObjectInfoValues<PolySessionSignersResponse>
                {
                    ObjectCreator = null,
                    ObjectWithParameterizedConstructorCreator = static args => new global::Polymarket.Net.Api.Sessions.PolySessionSignersResponse { Wallet = ((string?)args[0])!, Signers = ((global::System.Collections.Generic.List<global::Polymarket.Net.Api.Sessions.PolySessionSigner>?)args[1])! },
                    PropertyMetadataInitializer = _ => PolySessionSignersResponsePropInit(options),
                    ConstructorParameterMetadataInitializer = PolySessionSignersResponseCtorParamInit,
                    ConstructorAttributeProviderFactory = static () => typeof(global::Polymarket.Net.Api.Sessions.PolySessionSignersResponse).GetConstructor(global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance, null, global::System.Array.Empty<global::System.Type>(), null),
                    SerializeHandler = PolySessionSignersResponseSerializeHandler
                };
                // Assembles the type info from the delegates. The property and parameter tables
                // are built only when the serializer first needs them.
                objectInfo = JsonMetadataServices.CreateObjectInfo(options, objectInfo2);
                objectInfo.NumberHandling = default;
            }
            // Records this context as the resolver on both the converter and metadata paths before
            // returning.
            objectInfo.OriginatingResolver = this;
            return objectInfo;
        }
        #endregion

      }
}
