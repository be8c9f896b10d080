// Base64Helper.js of the Navigator web client: a plain stand-in (empty), as no part holds the client.
