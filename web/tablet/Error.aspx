<%@ Page Language="C#" %>
<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head><title>Error</title></head>
<body>
    <h3>Your session is not valid or has expired.</h3>
    <p>Please sign in again from the NetNet terminal.</p>
</body>
</html>
