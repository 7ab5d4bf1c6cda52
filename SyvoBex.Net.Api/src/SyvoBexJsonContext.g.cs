#nullable enable
#pragma warning disable CS0162
#pragma warning disable CS0219
#pragma warning disable CS8629
#pragma warning disable CS8633
#pragma warning disable CS8714
#pragma warning disable SYSLIB1104
#pragma warning disable SYSLIB1221
namespace SyvoBex.Net.Api
{
    using global::SyvoBex.Net.Api;
    using global::SyvoBex.Net.Api.Enums;
    using global::System;
    using global::System.Buffers;
    using global::System.Buffers.Text;
    using global::System.Collections;
    using global::System.Collections.Generic;
    using global::System.Globalization;
    using global::System.IO;
    using global::System.Reflection;
    using global::System.Runtime.CompilerServices;
    using global::System.Text;
    using global::System.Text.Encodings.Web;
    using global::System.Text.Json;
    using global::System.Text.Json.Nodes;
    using global::System.Text.Json.Serialization;
    using global::System.Text.Json.Serialization.Converters;
    using global::System.Text.Json.Serialization.Metadata;

    public partial class SyvoBexJsonContext : global::System.Text.Json.Serialization.JsonSerializerContext, global::System.Text.Json.Serialization.Metadata.IJsonTypeInfoResolver
    {
        private void TradeSummarySerializeHandler(global::System.Text.Json.Utf8JsonWriter writer, global::SyvoBex.Net.Api.TradeSummary? value)
        {
            if (value == null)
            {
                writer.WriteNullValue();
                return;
            }

            writer.WriteStartObject();
            var __value_Order = value.Order;
            if (__value_Order != null)
            {
                writer.WritePropertyName(PropName_order);
                DocumentReferenceSerializeHandler(writer, __value_Order);
            }

            var __value_Id = value.Id;
            if (__value_Id != null)
            {
                writer.WriteString(PropName_id, __value_Id);
            }

            var __value_Price = value.Price;
            if (__value_Price != null)
            {
                writer.WritePropertyName(PropName_price);
                global::System.Text.Json.JsonSerializer.Serialize(writer, __value_Price, NullableDecimal);
            }

            var __value_Stake = value.Stake;
            if (__value_Stake != null)
            {
                writer.WritePropertyName(PropName_stake);
                global::System.Text.Json.JsonSerializer.Serialize(writer, __value_Stake, NullableDecimal);
            }

            var __value_ProfitLoss = value.ProfitLoss;
            if (__value_ProfitLoss != null)
            {
                writer.WritePropertyName(PropName_profitLoss);
                global::System.Text.Json.JsonSerializer.Serialize(writer, __value_ProfitLoss, NullableDecimal);
            }

            var __value_CreatedAt = value.CreatedAt;
            if (__value_CreatedAt != null)
            {
                writer.WritePropertyName(PropName_createdAt);
                global::System.Text.Json.JsonSerializer.Serialize(writer, __value_CreatedAt, NullableDateTimeOffset);
            }

            writer.WriteEndObject();
        }

        /// <summary>
        /// Defines the source generated JSON serialization contract metadata for a given type.
        /// </summary>
#pragma warning disable CS0618 // Type or member is obsolete
        public global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::SyvoBex.Net.Api.Transaction> Transaction
        {
            get => _Transaction ?? (_Transaction = (global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::SyvoBex.Net.Api.Transaction>)Options.GetTypeInfo(typeof(global::SyvoBex.Net.Api.Transaction)));
        }

        private global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::SyvoBex.Net.Api.Transaction> Create_Transaction(global::System.Text.Json.JsonSerializerOptions options)
        {
            if (!TryGetTypeInfoForRuntimeCustomConverter<global::SyvoBex.Net.Api.Transaction>(options, out JsonTypeInfo<global::SyvoBex.Net.Api.Transaction> jsonTypeInfo))
            {
                var objectInfo = new global::System.Text.Json.Serialization.Metadata.JsonObjectInfoValues<global::SyvoBex.Net.Api.Transaction>
                {
                    ObjectCreator = static () => new global::SyvoBex.Net.Api.Transaction(),
                    ObjectWithParameterizedConstructorCreator = null,
                    PropertyMetadataInitializer = _ => TransactionPropInit(options),
                    ConstructorParameterMetadataInitializer = null,
                    ConstructorAttributeProviderFactory = static () => typeof(global::SyvoBex.Net.Api.Transaction).GetConstructor(global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic, binder: null, global::System.Array.Empty<global::System.Type>(), modifiers: null),
                    SerializeHandler = TransactionSerializeHandler
                };

                jsonTypeInfo = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreateObjectInfo<global::SyvoBex.Net.Api.Transaction>(options, objectInfo);
                jsonTypeInfo.NumberHandling = null;
            }

            jsonTypeInfo.OriginatingResolver = this;
            return jsonTypeInfo;
        }
        private static global::System.Text.Json.Serialization.Metadata.JsonPropertyInfo[] TransactionPropInit(global::System.Text.Json.JsonSerializerOptions options)
        {
            var properties = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfo[7];

            var info0 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<string?>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::SyvoBex.Net.Api.Transaction),
                Converter = null,
                Getter = static obj => ((global::SyvoBex.Net.Api.Transaction)obj).TransactionId,
                Setter = static (obj, value) => ((global::SyvoBex.Net.Api.Transaction)obj).TransactionId = value!,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "TransactionId",
                JsonPropertyName = "transactionId",
                AttributeProviderFactory = static () => typeof(global::SyvoBex.Net.Api.Transaction).GetProperty("TransactionId", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic, binder: null, returnType: typeof(string), global::System.Array.Empty<global::System.Type>(), modifiers: null)
            };

            properties[0] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo(options, info0);

            var info1 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<global::SyvoBex.Net.Api.Enums.Code?>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::SyvoBex.Net.Api.Transaction),
                Converter = null,
                Getter = static obj => ((global::SyvoBex.Net.Api.Transaction)obj).Code,
                Setter = static (obj, value) => ((global::SyvoBex.Net.Api.Transaction)obj).Code = value,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "Code",
                JsonPropertyName = "code",
                AttributeProviderFactory = static () => typeof(global::SyvoBex.Net.Api.Transaction).GetProperty("Code", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic, binder: null, returnType: typeof(global::SyvoBex.Net.Api.Enums.Code?), global::System.Array.Empty<global::System.Type>(), modifiers: null)
            };

            properties[1] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo(options, info1);

            var info2 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<string?>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::SyvoBex.Net.Api.Transaction),
                Converter = null,
                Getter = static obj => ((global::SyvoBex.Net.Api.Transaction)obj).WalletId,
                Setter = static (obj, value) => ((global::SyvoBex.Net.Api.Transaction)obj).WalletId = value!,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "WalletId",
                JsonPropertyName = "walletId",
                AttributeProviderFactory = static () => typeof(global::SyvoBex.Net.Api.Transaction).GetProperty("WalletId", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic, binder: null, returnType: typeof(string), global::System.Array.Empty<global::System.Type>(), modifiers: null)
            };

            properties[2] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo(options, info2);

            var info3 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<string?>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::SyvoBex.Net.Api.Transaction),
                Converter = null,
                Getter = static obj => ((global::SyvoBex.Net.Api.Transaction)obj).CurrencyId,
                Setter = static (obj, value) => ((global::SyvoBex.Net.Api.Transaction)obj).CurrencyId = value!,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "CurrencyId",
                JsonPropertyName = "currencyId",
                AttributeProviderFactory = static () => typeof(global::SyvoBex.Net.Api.Transaction).GetProperty("CurrencyId", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic, binder: null, returnType: typeof(string), global::System.Array.Empty<global::System.Type>(), modifiers: null)
            };

            properties[3] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo(options, info3);

            var info4 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<decimal?>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::SyvoBex.Net.Api.Transaction),
                Converter = null,
                Getter = static obj => ((global::SyvoBex.Net.Api.Transaction)obj).Amount,
                Setter = static (obj, value) => ((global::SyvoBex.Net.Api.Transaction)obj).Amount = value,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "Amount",
                JsonPropertyName = "amount",
                AttributeProviderFactory = static () => typeof(global::SyvoBex.Net.Api.Transaction).GetProperty("Amount", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic, binder: null, returnType: typeof(decimal?), global::System.Array.Empty<global::System.Type>(), modifiers: null)
            };

            properties[4] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo(options, info4);

            var info5 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<string?>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::SyvoBex.Net.Api.Transaction),
                Converter = null,
                Getter = static obj => ((global::SyvoBex.Net.Api.Transaction)obj).Description,
                Setter = static (obj, value) => ((global::SyvoBex.Net.Api.Transaction)obj).Description = value!,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "Description",
                JsonPropertyName = "description",
                AttributeProviderFactory = static () => typeof(global::SyvoBex.Net.Api.Transaction).GetProperty("Description", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic, binder: null, returnType: typeof(string), global::System.Array.Empty<global::System.Type>(), modifiers: null)
            };

            properties[5] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo(options, info5);

            var info6 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<System.DateTimeOffset?>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::SyvoBex.Net.Api.Transaction),
                Converter = null,
                Getter = static obj => ((global::SyvoBex.Net.Api.Transaction)obj).CreatedAt,
                Setter = static (obj, value) => ((global::SyvoBex.Net.Api.Transaction)obj).CreatedAt = value,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "CreatedAt",
                JsonPropertyName = "createdAt",
                AttributeProviderFactory = static () => typeof(global::SyvoBex.Net.Api.Transaction).GetProperty("CreatedAt", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic, binder: null, returnType: typeof(System.DateTimeOffset?), global::System.Array.Empty<global::System.Type>(), modifiers: null)
            };

            properties[6] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo(options, info6);

            return properties;
        }
#pragma warning restore CS0618 // Type or member is obsolete

        private void TransactionSerializeHandler(global::System.Text.Json.Utf8JsonWriter writer, global::SyvoBex.Net.Api.Transaction? value)
        {
            if (value == null)
            {
                writer.WriteNullValue();
                return;
            }

            writer.WriteStartObject();
            var __value_TransactionId = value.TransactionId;
            if (__value_TransactionId != null)
            {
                writer.WriteString(PropName_transactionId, __value_TransactionId);
            }

            var __value_Code = value.Code;
            if (__value_Code != null)
            {
                writer.WritePropertyName(PropName_code);
                global::System.Text.Json.JsonSerializer.Serialize(writer, __value_Code, NullableCode);
            }

            var __value_WalletId = value.WalletId;
            if (__value_WalletId != null)
            {
                writer.WriteString(PropName_walletId, __value_WalletId);
            }

            var __value_CurrencyId = value.CurrencyId;
            if (__value_CurrencyId != null)
            {
                writer.WriteString(PropName_currencyId, __value_CurrencyId);
            }

            var __value_Amount = value.Amount;
            if (__value_Amount != null)
            {
                writer.WritePropertyName(PropName_amount);
                global::System.Text.Json.JsonSerializer.Serialize(writer, __value_Amount, NullableDecimal);
            }

            var __value_Description = value.Description;
            if (__value_Description != null)
            {
                writer.WriteString(PropName_description, __value_Description);
            }

            var __value_CreatedAt = value.CreatedAt;
            if (__value_CreatedAt != null)
            {
                writer.WritePropertyName(PropName_createdAt);
                global::System.Text.Json.JsonSerializer.Serialize(writer, __value_CreatedAt, NullableDateTimeOffset);
            }

            writer.WriteEndObject();
        }

        /// <summary>
        /// Defines the source generated JSON serialization contract metadata for a given type.
        /// </summary>
#pragma warning disable CS0618 // Type or member is obsolete
        public global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::SyvoBex.Net.Api.TransferResponse> TransferResponse
        {
            get => _TransferResponse ?? (_TransferResponse = (global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::SyvoBex.Net.Api.TransferResponse>)Options.GetTypeInfo(typeof(global::SyvoBex.Net.Api.TransferResponse)));
        }

        private global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::SyvoBex.Net.Api.TransferResponse> Create_TransferResponse(global::System.Text.Json.JsonSerializerOptions options)
        {
            if (!TryGetTypeInfoForRuntimeCustomConverter<global::SyvoBex.Net.Api.TransferResponse>(options, out JsonTypeInfo<global::SyvoBex.Net.Api.TransferResponse> jsonTypeInfo))
            {
                var objectInfo = new global::System.Text.Json.Serialization.Metadata.JsonObjectInfoValues<global::SyvoBex.Net.Api.TransferResponse>
                {
                    ObjectCreator = static () => new global::SyvoBex.Net.Api.TransferResponse(),
                    ObjectWithParameterizedConstructorCreator = null,
                    PropertyMetadataInitializer = _ => TransferResponsePropInit(options),
                    ConstructorParameterMetadataInitializer = null,
                    ConstructorAttributeProviderFactory = static () => typeof(global::SyvoBex.Net.Api.TransferResponse).GetConstructor(global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic, binder: null, global::System.Array.Empty<global::System.Type>(), modifiers: null),
                    SerializeHandler = TransferResponseSerializeHandler
                };

                jsonTypeInfo = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreateObjectInfo<global::SyvoBex.Net.Api.TransferResponse>(options, objectInfo);
                jsonTypeInfo.NumberHandling = null;
            }

            jsonTypeInfo.OriginatingResolver = this;
            return jsonTypeInfo;
        }
        private static global::System.Text.Json.Serialization.Metadata.JsonPropertyInfo[] TransferResponsePropInit(global::System.Text.Json.JsonSerializerOptions options)
        {
            var properties = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfo[3];

            var info0 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<global::SyvoBex.Net.Api.Meta?>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::SyvoBex.Net.Api.TransferResponse),
                Converter = null,
                Getter = static obj => ((global::SyvoBex.Net.Api.TransferResponse)obj).Meta,
                Setter = static (obj, value) => ((global::SyvoBex.Net.Api.TransferResponse)obj).Meta = value,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "Meta",
                JsonPropertyName = "_meta",
                AttributeProviderFactory = static () => typeof(global::SyvoBex.Net.Api.TransferResponse).GetProperty("Meta", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic, binder: null, returnType: typeof(global::SyvoBex.Net.Api.Meta), global::System.Array.Empty<global::System.Type>(), modifiers: null)
            };

            properties[0] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo(options, info0);

            var info1 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<string?>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::SyvoBex.Net.Api.TransferResponse),
                Converter = null,
                Getter = static obj => ((global::SyvoBex.Net.Api.TransferResponse)obj).TransactionId,
                Setter = static (obj, value) => ((global::SyvoBex.Net.Api.TransferResponse)obj).TransactionId = value!,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "TransactionId",
                JsonPropertyName = "transactionId",
                AttributeProviderFactory = static () => typeof(global::SyvoBex.Net.Api.TransferResponse).GetProperty("TransactionId", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic, binder: null, returnType: typeof(string), global::System.Array.Empty<global::System.Type>(), modifiers: null)
            };

            properties[1] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo(options, info1);

            var info2 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<global::SyvoBex.Net.Api.Wallet?>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::SyvoBex.Net.Api.TransferResponse),
                Converter = null,
                Getter = static obj => ((global::SyvoBex.Net.Api.TransferResponse)obj).Wallet,
                Setter = static (obj, value) => ((global::SyvoBex.Net.Api.TransferResponse)obj).Wallet = value,
                IgnoreCondition = null,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = null,
                PropertyName = "Wallet",
                JsonPropertyName = "wallet",
                AttributeProviderFactory = static () => typeof(global::SyvoBex.Net.Api.TransferResponse).GetProperty("Wallet", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic, binder: null, returnType: typeof(global::SyvoBex.Net.Api.Wallet), global::System.Array.Empty<global::System.Type>(), modifiers: null)
            };

            properties[2] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo(options, info2);

            return properties;
        }

        private void TransferResponseSerializeHandler(global::System.Text.Json.Utf8JsonWriter writer, global::SyvoBex.Net.Api.TransferResponse? value)
        {
            if (value == null)
            {
                writer.WriteNullValue();
                return;
            }

            writer.WriteStartObject();
            var __value_Meta = value.Meta;
            if (__value_Meta != null)
            {
                writer.WritePropertyName(PropName__meta);
                MetaSerializeHandler(writer, __value_Meta);
            }

            var __value_TransactionId = value.TransactionId;
            if (__value_TransactionId != null)
            {
                writer.WriteString(PropName_transactionId, __value_TransactionId);
            }

            var __value_Wallet = value.Wallet;
            if (__value_Wallet != null)
            {
                writer.WritePropertyName(PropName_wallet);
                WalletSerializeHandler(writer, __value_Wallet);
            }

            writer.WriteEndObject();
        }
#pragma warning restore CS0618 // Type or member is obsolete

        /// <summary>
        /// Defines the source generated JSON serialization contract metadata for a given type.
        /// </summary>
#pragma warning disable CS0618 // Type or member is obsolete
        public global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::SyvoBex.Net.Api.Wallet> Wallet
        {
            get => _Wallet ?? (_Wallet = (global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::SyvoBex.Net.Api.Wallet>)Options.GetTypeInfo(typeof(global::SyvoBex.Net.Api.Wallet)));
        }

        private global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::SyvoBex.Net.Api.Wallet> Create_Wallet(global::System.Text.Json.JsonSerializerOptions options)
        {
            if (!TryGetTypeInfoForRuntimeCustomConverter<global::SyvoBex.Net.Api.Wallet>(options, out JsonTypeInfo<global::SyvoBex.Net.Api.Wallet> jsonTypeInfo))
            {
                var objectInfo = new global::System.Text.Json.Serialization.Metadata.JsonObjectInfoValues<global::SyvoBex.Net.Api.Wallet>
                {
                    ObjectCreator = static () => new global::SyvoBex.Net.Api.Wallet(),
                    ObjectWithParameterizedConstructorCreator = null,
                    PropertyMetadataInitializer = _ => WalletPropInit(options),
                    ConstructorParameterMetadataInitializer = null,
                    ConstructorAttributeProviderFactory = static () => typeof(global::SyvoBex.Net.Api.Wallet).GetConstructor(global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic, binder: null, global::System.Array.Empty<global::System.Type>(), modifiers: null),
                    SerializeHandler = WalletSerializeHandler
                };

                jsonTypeInfo = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreateObjectInfo<global::SyvoBex.Net.Api.Wallet>(options, objectInfo);
                jsonTypeInfo.NumberHandling = null;
            }

            jsonTypeInfo.OriginatingResolver = this;
            return jsonTypeInfo;
        }
#pragma warning restore CS0618 // Type or member is obsolete
    }
}
#pragma warning restore CS0162
#pragma warning restore CS0219
#pragma warning restore CS8629
#pragma warning restore CS8633
#pragma warning restore CS8714
#pragma warning restore SYSLIB1104
#pragma warning restore SYSLIB1221
