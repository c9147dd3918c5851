# Where the site listens (the one place the port is set) and where its running state is kept.
PORT=8080
FASTCGI_PORT=9000
ROOT=$(cd "$(dirname "${BASH_SOURCE[0]}")/.." && pwd)
RUN=/tmp/cap-site
