// Stands in for the housing web API, Microsoft Graph and the sign-in service: starts the server.
HousingServer.HousingServerApp.Build(args).Run();
