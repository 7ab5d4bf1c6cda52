namespace SyvoBex.Net.Api;

// Documents that the admin requests and responses in Requests.cs name (market creation, deposits, event
// groups, reference sources). The program sends or reads none of them, so they carry no fields.
public class AddMarketOutcomeRequest
{
}

public class DepositAddress
{
}

public class DepositRequest
{
}

public class EventGroup
{
}

public class ExternalReferenceSource
{
}
